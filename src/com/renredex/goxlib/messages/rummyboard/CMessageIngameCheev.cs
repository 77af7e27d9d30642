using com.renredex.goxlib.model.rummyboard;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using System.Collections;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Indicates a player has declared one event (can be more than one).
	/// This is only sent for awarding achievements to the specific player that declared.
	/// </summary>
	public class CMessageIngameCheev : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Achievements for the player who declared. uid names that player.
		/// </summary>
		public const string COMMAND_NAME = "MSG_INGAME_CHEEV";

		public int uid;
		/// <summary>
		/// Both lists hold achievement names as strings, taken from the UTF string arrays in the
		/// order sent.
		/// </summary>
		public ArrayList new_cheevz;
		/// <summary>
		/// This list takes the place of the recent list for a limited time only.
		/// </summary>
		public ArrayList new_recent_cheevz; // replace recent with new_recent:0, after timer has expired

        public SFSObject Pack() {
			return null;
		}

		public void Unpack( ISFSObject p_data ) {
			uid = p_data.GetInt( "uid" );
			new_cheevz = Util.GetArrayListFromArray( p_data.GetUtfStringArray( "new_cheevz" ) );
			new_recent_cheevz = Util.GetArrayListFromArray( p_data.GetUtfStringArray( "new_recent_cheevz" ) );
		}
	}
}
