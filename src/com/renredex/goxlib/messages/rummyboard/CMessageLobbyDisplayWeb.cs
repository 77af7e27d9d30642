/*
 * Holds the MSG_LOBBY_DISPLAY_WEB lobby state: a server index, an unlock flag and two integer
 * lists, room ids and room statuses, each converted from an integer array through
 * Util.GetArrayListFromArray. Pack sends an empty object.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Lobby list of available rooms
	/// </summary>
	public class CMessageLobbyDisplayWeb : SerializableSFSType, IQWebGLWrapper {
		public const string COMMAND_NAME = "MSG_LOBBY_DISPLAY_WEB";

        public int server_index;

        public bool unlock;

		public ArrayList rooms_ids;

		public ArrayList rooms_status;

		public SFSObject Pack() {
            SFSObject _data = new SFSObject();
			return _data;
		}

		public void Unpack(ISFSObject p_data) {
            server_index = p_data.GetInt("server_index");
            unlock = p_data.GetBool("unlock");
            // rooms_ids and rooms_status are stored as two separate lists, and nothing here checks
            // that their lengths match or pairs them by position.
            rooms_ids = Util.GetArrayListFromArray(p_data.GetIntArray("rooms_ids"));
            rooms_status = Util.GetArrayListFromArray(p_data.GetIntArray("rooms_status"));
        }
	}
}
