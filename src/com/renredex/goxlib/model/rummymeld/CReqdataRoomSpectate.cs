/*
 * Outgoing request with the same payload shape as the join request: Pack writes room_id as an int,
 * and Unpack is empty.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqdataRoomSpectate : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_ROOM_SPECTATE";
		public int room_id;

		public CReqdataRoomSpectate()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			lData.PutInt("room_id", room_id);

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{
			
		}
	}
}
