using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// updates the stake for the current hand.
	/// This is broadcast to the room
	/// </summary>
	public class CMessageIngameDoubles : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Broadcast stake update. It holds the two doubles counters for the current hand.
		/// </summary>
		public const string COMMAND_NAME = "MSG_INGAME_DOUBLES";

		public int doubles_small;
		public int doubles_large;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
			doubles_small = p_data.GetInt("doubles_small");
			doubles_large = p_data.GetInt("doubles_large");
		}
	}
}
