/*
 * Request with no payload: Pack returns an empty SFSObject, and Unpack leaves the instance
 * untouched.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqdataRoomExit : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_ROOM_EXIT";

		public CReqdataRoomExit()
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
