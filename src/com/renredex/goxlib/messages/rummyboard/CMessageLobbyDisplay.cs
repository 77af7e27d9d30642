/*
 * Holds the MSG_LOBBY_DISPLAY_MOBILE lobby state: an unlock flag and a list of room status
 * integers. Pack sends an empty object, while Unpack copies the "rooms_status" integer array into
 * an ArrayList through Util.GetArrayListFromArray.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Lobby list of available rooms
	/// </summary>
    public class CMessageLobbyDisplay : SerializableSFSType, IQWebGLWrapper {
		public const string COMMAND_NAME = "MSG_LOBBY_DISPLAY_MOBILE";
        
        public ArrayList rooms_status;

        public bool unlock;

        public SFSObject Pack() {
            SFSObject _data = new SFSObject();
			return _data;
		}

		public void Unpack(ISFSObject p_data) {
            unlock = p_data.GetBool("unlock");
            rooms_status = Util.GetArrayListFromArray(p_data.GetIntArray("rooms_status"));
        }
    }
}
