/*
 * Outgoing request carrying one card: Pack writes card_code as an int under a key of the same
 * name, and Unpack is empty; card_code is 0 until set.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqdataIngameDeclare : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_INGAME_DECLARE";
		public int card_code;

		public CReqdataIngameDeclare()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			lData.PutInt("card_code", card_code);

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{
			
		}
	}
}
