using com.renredex.goxlib.model.rummyboard;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Indicates a player has exited the room.  This is broadcast to other players in the room, but it's unique for the player that's exiting (use screenIndex to place them elsewhere)
	/// </summary>
	public class CMessageGameExitPlayer : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Sent when a player leaves. index is a seat position, not a user id.
		/// </summary>
		public const string COMMAND_NAME = "MSG_EXIT_PLAYER";

		public int index;
		/// <summary>
		/// Tells a seat that held a robot apart from one that held a human.
		/// </summary>
		public bool is_robot;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack( ISFSObject p_data ) {
            index = p_data.GetInt("index");
            is_robot = p_data.GetBool("is_robot");
        }
	}
}
