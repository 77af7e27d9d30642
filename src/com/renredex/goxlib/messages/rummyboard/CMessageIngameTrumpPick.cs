using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Sent to the Server by a client as a request to indicate to lock the trump suit that user has picker for the whole hand.
	/// Only sent by players that don't have the picker rights (unborn human) or currently not in control of the room.
	/// </summary>
	public class CMessageIngameTrumpPick : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// A guest request to lock the chosen trump suit for the whole hand.
		/// </summary>
		public const string COMMAND_NAME = "MSG_INGAME_TRUMP_PICK";

		public int trump;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
			trump = p_data.GetInt("trump");
		}
	}
}
