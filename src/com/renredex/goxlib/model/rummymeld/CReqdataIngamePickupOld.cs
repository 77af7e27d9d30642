/*
 * Request with no payload: Pack returns a new empty SFSObject, and Unpack ignores whatever object
 * it is given.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqdataIngamePickupOld : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_INGAME_PICKUP_OLD";

		public CReqdataIngamePickupOld()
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
