/*
 * Four int values, a card, a player index, a meld index and a meld direction, read by Unpack from
 * a non-null SFS object; these are the same four values listed for each stolen entry on the
 * discard request. Pack returns an empty SFSObject.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CStealS : SerializableSFSType, IQWebGLWrapper
	{
		public int card;
		public int player_index;
		public int meld_index;
		public int meld_direction;

		public CStealS()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{
			card = p_data.GetInt("card");
			player_index = p_data.GetInt("player_index");
			meld_index = p_data.GetInt("meld_index");
			meld_direction = p_data.GetInt("meld_direction");
		}
	}
}
