/*
 * Outgoing request whose Pack writes server_id as an int under the same key; Unpack does nothing,
 * and server_id defaults to 0.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqdataServerChange : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_SERVER_CHANGE";
		public int server_id;

		public CReqdataServerChange()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			lData.PutInt("server_id", server_id);

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{

		}
	}
}
