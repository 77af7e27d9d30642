using com.renredex.goxlib.model.rummyboard;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using System.Collections;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// During the Declare state, this is the valid possible declares for the current player.
	/// Only the current player gets this message
	/// </summary>
	public class CMessageIngameDeclare : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Only the current player gets this. It lists the options they may declare right now.
		/// </summary>
		public const string COMMAND_NAME = "MSG_INGAME_DECLARE";

		public long token;                                  // always == 0
		public int seconds;                                 // the time in seconds the user has to select their next move currently only used in the classic mode
        public ArrayList doubles;                           // only the items the user can declare

		public SFSObject Pack() {
			return null;
		}

		public void Unpack( ISFSObject p_data ) {
			token = p_data.GetLong( "token" );
			seconds = p_data.GetInt( "seconds" );
            // doubles holds integer option ids, and only the allowed ones are sent. An empty list
            // means there is nothing to declare.
            doubles = Util.GetArrayListFromArray( p_data.GetIntArray( "doubles" ) );
		}
	}
}
