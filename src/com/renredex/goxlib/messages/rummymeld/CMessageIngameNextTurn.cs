/*
 * Carries the outcome of a turn. Its scalar fields are token, game state, seconds, meld trigger,
 * turn, the picked-up and current cards, ok, new points and remaining pieces. It also carries
 * melds, stolen pieces, winners, money and profile updates, plus experience values. Unpack reads
 * every scalar first, then builds the lists; each list starts empty and is only filled from a
 * non-null, non-empty array, so none is null afterwards.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageIngameNextTurn : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_INGAME_NEXT_TURN";
    
    /// <summary>
    /// The token is an int here, read with GetInt, while CMessageIngameDeclare and
    /// CMessageIngameExchange hold a long token read with GetLong.
    /// </summary>
    public int						token;
	public int						game_state;
	public int						seconds;
	public int						meld_trigger;
	public int						turn;
	public int						pickedup;
	public int						card;
	public int						current_card;
	public bool						ok;
	public ArrayList				new_melds;
	public ArrayList				new_stolen;
	public int						new_points;
	public int						remaining_pieces;
	public ArrayList				winners;
	public ArrayList				money_updates;
	public ArrayList				profile_updates;
	public bool						have_I_played;

	public long						exp_current;
	public long						exp_needed;

	public					CMessageIngameNextTurn() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		token = p_data.GetInt( "token" );
		exp_current = p_data.GetLong( "exp_current" );
		exp_needed = p_data.GetLong( "exp_needed" );
		game_state = p_data.GetInt( "game_state" );
		seconds = p_data.GetInt( "seconds" );
		meld_trigger = p_data.GetInt( "meld_trigger" );
		turn = p_data.GetInt( "turn" );
		pickedup = p_data.GetInt( "pickedup" );
		card = p_data.GetInt( "card" );
		current_card = p_data.GetInt( "current_card" );
		new_points = p_data.GetInt( "new_points" );
		remaining_pieces = p_data.GetInt( "remaining_pieces" );
		ok = p_data.GetBool( "ok" );
		have_I_played = p_data.GetBool( "have_I_played" );

		// The conversion reads the "winners" key a second time rather than reusing intArray.
		winners = new ArrayList();
		int[] intArray = p_data.GetIntArray ("winners");
		if (intArray != null && intArray.Length > 0) {
			winners = Util.GetArrayListFromArray( p_data.GetIntArray( "winners" ) );
		}
		

		// new_melds is a list of lists: each element of the array is itself an int array, turned
		// into its own ArrayList. For example, [[3,4,5],[7,7,7]] gives new_melds two inner lists
		// of three ints each.
		new_melds = new ArrayList();
		SFSArray itemsData = (SFSArray)p_data.GetSFSArray( "new_melds" );
		if (itemsData != null && itemsData.Size () > 0) {
			for ( int t = 0 ; t < itemsData.Size() ; ++t ) {
				new_melds.Add( Util.GetArrayListFromArray( itemsData.GetIntArray( t ) ) );
			}
		}

		// itemsData is reused for each of the later keys. Each list is guarded on its own, so a
		// missing key only leaves that list empty.
		new_stolen = new ArrayList();
		itemsData = (SFSArray)p_data.GetSFSArray( "new_stolen" );
		if (itemsData != null && itemsData.Size () > 0) {
			for ( int t = 0 ; t < itemsData.Size() ; ++t ) {
				CStealS stealS = new CStealS();
				stealS.Unpack( itemsData.GetSFSObject( t ) );
				
				new_stolen.Add( stealS );
			}
		}

		// The money and profile updates use the same types as CMessageIngameEnd,
		// CPlayerMoneyUpdateS and CProfileUpdateEndS, so a change to those types affects both
		// messages.
		money_updates = new ArrayList();
		itemsData = (SFSArray)p_data.GetSFSArray( "money_updates" );
		if (itemsData != null && itemsData.Size () > 0) {
			for ( int t = 0 ; t < itemsData.Size() ; ++t ) {
				CPlayerMoneyUpdateS playerMoneyUpdateS = new CPlayerMoneyUpdateS();
				playerMoneyUpdateS.Unpack( itemsData.GetSFSObject( t ) );
				
				money_updates.Add( playerMoneyUpdateS );
			}
		}

		profile_updates = new ArrayList();
		itemsData = (SFSArray)p_data.GetSFSArray( "profile_updates" );
		if (itemsData != null && itemsData.Size () > 0) {
			for ( int t = 0 ; t < itemsData.Size() ; ++t ) {
				CProfileUpdateEndS profileUpdateS = new CProfileUpdateEndS();
				profileUpdateS.Unpack( itemsData.GetSFSObject( t ) );
				
				profile_updates.Add( profileUpdateS );
			}
		}
    }
}
}
