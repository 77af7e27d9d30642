/*
 * Request with no payload: Pack returns an empty SFSObject, Unpack does nothing, and COMMAND_NAME
 * is a public static, non-readonly string.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqLeaderboardsOnDemand : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_LOBBYONDEMAND";

		public CReqLeaderboardsOnDemand()
		{

		}

		public SFSObject Pack ()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		public void Unpack (ISFSObject p_data)
		{

		}
	}
}
