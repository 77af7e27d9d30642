using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Message sent to cancel the 'guest' trump pick.  The pick will be available again (and indicates so to other people (they can pick the trump back)
	/// </summary>
	public class CMessageIngameTrumpUndo : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Cancels a guest trump pick, so the suit can be picked again.
		/// </summary>
		public const string COMMAND_NAME = "MSG_INGAME_TRUMP_UNDO";

		public int trump;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
			trump = p_data.GetInt("trump");
		}
	}
}
