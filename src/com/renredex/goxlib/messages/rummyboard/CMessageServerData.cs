using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Tell the client for the servers - SFS uses this for server capacity balancing
	/// </summary>
	public class CMessageServerData : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Server count that the client uses to balance load across servers.
		/// </summary>
		public const string COMMAND_NAME = "MSG_SERVER_DATA";

		public int servers;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack( ISFSObject p_data ) {
			servers = p_data.GetInt( "servers" );
		}
	}
}
