using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Broadcast to all members in a room, it indicates one player has declared and which card has been declared for trump suit.
	/// This is given for every time someone declared for the trump
	/// </summary>
	public class CMessageIngameTrumpDeclare : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Broadcast each time a player declares trump. screen_index is the seat that declared.
		/// </summary>
		public const string COMMAND_NAME = "MSG_INGAME_TRUMP_DECLARE";

		public int trump;
        public int screen_index;
        public int points;

        public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
			trump = p_data.GetInt("trump");
            screen_index = p_data.GetInt("screen_index");
            points = p_data.GetInt("points");
        }
	}
}
