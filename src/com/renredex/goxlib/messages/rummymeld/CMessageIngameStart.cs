/*
 * Sets up a new hand with the refuser, pot, current card, trump, turn and stake scalars, the cards
 * int array as a list, and lists of money and start-of-hand profile updates. Unpack reads all
 * scalars before any list, then builds each list fresh, so nothing from an earlier hand remains.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageIngameStart : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_INGAME_START";

    public int						refuser;
	public long						pot;         
	public int						current_card;
	public int						trump;
	public int						turn;
	public long						stake;
    public ArrayList				cards;
	public ArrayList				money_updates;
	public ArrayList				profile_updates;

	public					CMessageIngameStart() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		refuser = p_data.GetInt( "refuser" );
		current_card = p_data.GetInt( "current_card" );
		trump = p_data.GetInt( "trump" );
		turn = p_data.GetInt( "turn" );
		pot = p_data.GetLong ("pot");
		stake = p_data.GetLong( "stake" );

		// cards has no null guard here, unlike the guarded int arrays in CMessageIngameEnd.
		cards = Util.GetArrayListFromArray( p_data.GetIntArray( "cards" ) );

		money_updates = new ArrayList();
		
		// Both update arrays are required, because they are read by index with no null check and a
		// null array would throw on Size().
		SFSArray moneyData = (SFSArray)p_data.GetSFSArray( "money_updates" );
		for ( int t = 0 ; t < moneyData.Size() ; ++t ) {
			CPlayerMoneyUpdateS playermoneyupdateS = new CPlayerMoneyUpdateS();
			playermoneyupdateS.Unpack( moneyData.GetSFSObject( t ) );
		
			money_updates.Add( playermoneyupdateS );
		}

		// The profile updates here use CProfileUpdateStartS, whereas the end-of-hand and next-turn
		// messages use CProfileUpdateEndS.
		profile_updates = new ArrayList();
		SFSArray profileData = (SFSArray)p_data.GetSFSArray( "profile_updates" );
		for ( int t = 0 ; t < profileData.Size() ; ++t ) {
			CProfileUpdateStartS profileUpdateS = new CProfileUpdateStartS();
			profileUpdateS.Unpack( profileData.GetSFSObject( t ) );
		
			profile_updates.Add( profileUpdateS );
		}
    }
}
}
