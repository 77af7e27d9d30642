/*
 * Unpack fills the fields in a fixed order: hand index, current and needed experience, and the
 * have_I_played flag. It then builds the winners and winning_hand int lists, then the money and
 * profile update lists. Each list is first set empty and is only filled when the array read back
 * is non-null and non-empty, so after Unpack returns none of them is null.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

/// <summary>
/// End-of-hand message.
/// </summary>
public class CMessageIngameEnd : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_INGAME_END";
    
    public ArrayList				winners;
	public ArrayList				money_updates;
	public int						hand_index;
	public ArrayList				winning_hand;
	public ArrayList				profile_updates;
	public bool						have_I_played;

	public long						exp_current;
	public long						exp_needed;

	public					CMessageIngameEnd() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		hand_index = p_data.GetInt( "hand_index" );
		exp_current = p_data.GetLong( "exp_current" );
		exp_needed = p_data.GetLong( "exp_needed" );
		have_I_played = p_data.GetBool( "have_I_played" );

		// For example, a winners array of [2] yields a one-item list, while null or [] leave the
		// empty list created here.
		winners = new ArrayList();
		int[] intArray = p_data.GetIntArray( "winners" );
		if (intArray != null && intArray.Length > 0) {
			winners = Util.GetArrayListFromArray( intArray );
		}

		winning_hand = new ArrayList();
		intArray = p_data.GetIntArray( "winning_hand" );
		if (intArray != null && intArray.Length > 0) {
			winning_hand = Util.GetArrayListFromArray( intArray );
		}

		// Casting a null array yields null, which the guard then skips, and each element becomes a
		// CPlayerMoneyUpdateS. The profile updates below use CProfileUpdateEndS, not the
		// start-of-hand type.
		money_updates = new ArrayList();
		SFSArray itemsData = (SFSArray)p_data.GetSFSArray( "money_updates" );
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
