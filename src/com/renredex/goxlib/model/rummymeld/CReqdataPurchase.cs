/*
 * Outgoing purchase request whose Unpack does nothing; item_id starts at 0, so a Pack before it is
 * set sends 0, and uids stays null until a caller assigns it.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;
using System.Collections;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqdataPurchase : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_PURCHASE";
		public int item_id = 0;
		/// <summary>
		/// Pack writes item_id, not uids.
		/// </summary>
		public ArrayList uids;		//[optional, (usable) uid, ...]

		public CReqdataPurchase()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			lData.PutInt("item_id", item_id);

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{

		}
	}
}
