using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Indicates that a room has increased or reduced their amount of players.  This will be sent to all players that are currently connected to
	/// this server instance (both web & mobile users)
	/// - The family:1-seated indicates the amount of people in the room (including disconnected people off of turn).  This number > players:3
	/// - When new room is started, first MSG_LBY_UPD_ROOM message sent has: players: 0, family: 0~3
	/// - Number of players can increase/decrease!!! But the families won't!!! Since players just wait to be kicked out, onces they are kicked (RoomMaintenance_Timeout) more families are available
	/// </summary>
	public class CMessageLobbyUpdateRoom : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Room occupancy update sent to every client on this server.
		/// </summary>
		public const string COMMAND_NAME = "MSG_LBY_UPD_ROOM";

		public int id;
		/// <summary>
		/// players can go up or down, while family only grows until kicked players free up space.
		/// </summary>
		public int players;
		public int family;
		/// <summary>
		/// family_total is the room's capacity in families. family is the number in use.
		/// </summary>
		public int family_total;

		public SFSObject Pack() {
			return new SFSObject();
		}

		public void Unpack(ISFSObject p_data) {
			id = p_data.GetInt("id");
			players = p_data.GetInt("players");
			family = p_data.GetInt("family");
			family_total = p_data.GetInt("family_total");
        }
	}
}
