/*
 * Snapshot of a table's game state read from the server. Unpack copies the scalar values, the pot
 * and the winners and discard int arrays into fields, converting both arrays to ArrayLists, and it
 * assigns all thirteen fields, so the initializers only matter before the first call. Pack returns
 * an empty SFSObject, so nothing is sent from this type.
 */
using System.Collections;
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CGameDataS : SerializableSFSType, IQWebGLWrapper
	{
		public int game_state;
		public int seconds;
		public int turn;
		public bool card_taken;
		public long pot = 0;
		public int trump = 0;
		public int doubles_small = 0;
		public int doubles_large = 0;
		public ArrayList winners;		//[player_index, ...]
		public int current_card = 0;
		public ArrayList discard;				//[card_code, ...]
		public int meld_trigger = 0;
		public int closing_card = 0;

		public CGameDataS()
		{

		}

		public SFSObject Pack ()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		public void Unpack (ISFSObject p_data)
		{
			// p_data is used without a null check, so callers must pass a non-null object.
			game_state = p_data.GetInt("game_state");
			seconds = p_data.GetInt("seconds");
			turn = p_data.GetInt("turn");
			trump = p_data.GetInt("trump");
			doubles_small = p_data.GetInt("doubles_small");
			doubles_large = p_data.GetInt("doubles_large");
			current_card = p_data.GetInt("current_card");
			meld_trigger = p_data.GetInt("meld_trigger");
			closing_card = p_data.GetInt("closing_card");
			card_taken = p_data.GetBool("card_taken");
			// pot is the only numeric value read as a long; every other scalar is an int apart
			// from the card_taken bool.
			pot = p_data.GetLong("pot");
			winners = Util.GetArrayListFromArray(p_data.GetIntArray("winners"));
			discard = Util.GetArrayListFromArray(p_data.GetIntArray("discard"));
		}
	}
}
