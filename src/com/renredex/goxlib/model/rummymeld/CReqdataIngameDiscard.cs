using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;
using System.Collections;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqdataIngameDiscard : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_INGAME_DISCARD";
		public int card_code;
		/// <summary>
		/// All three lists default to null. Pack writes card_code but none of these lists.
		/// </summary>
		public ArrayList pickups = null;	//[[card_code, meld_index, meld_direction], ...]
		public ArrayList melds = null;		//[[meld_index, [card_code...], ...], ...]
		public ArrayList stolen = null;		//[[card_code, player_index, meld_index, meld_direction], ...]

		public CReqdataIngameDiscard()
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
