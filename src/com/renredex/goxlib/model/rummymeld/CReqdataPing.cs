/*
 * Request with no payload: Pack returns an empty SFSObject and Unpack does nothing with its input.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqdataPing : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_PING";

		public CReqdataPing()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{

		}
	}
}
