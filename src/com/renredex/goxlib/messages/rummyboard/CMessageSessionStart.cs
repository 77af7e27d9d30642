/*
 * Holds the session data the server sends under MSG_SESSION and fills it from an ISFSObject in
 * Unpack, while Pack adds no fields and returns an empty object. Unpack reads the scalar flags and
 * counters first. It then builds fresh private and public profile objects, the stake list, and six
 * lists of typed entries: shop items, collectibles and four leaderboard lists. Every field is
 * reassigned on each call, so one instance can be unpacked again for a later session message.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummyboard;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummyboard {

public class CMessageSessionStart : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_SESSION";
    
    public string					version;
	public bool						flag_new_user;
	public long						daily_bonus_value;
	public bool						flag_daily_bonus;
	public CUserProfilePrivateS			profile_private;
	public CUserProfilePublicS			profile_public;
	public int						roomlist_tax_multiplier;
	public int						roomlist_families;
	public ArrayList				roomlist_stakes;
	public ArrayList				game_shop;
	public ArrayList				game_collection;
	public ArrayList				leaderboards_general;
	public ArrayList				leaderboards_monthly;
	public ArrayList				leaderboards_monthly_me;
	public ArrayList				leaderboards_general_me;

	public					CMessageSessionStart() {
	}

	public SFSObject Pack() {
		SFSObject data = new SFSObject();
		
		return data;
	}

    public void					Unpack (ISFSObject p_data) {
		version = p_data.GetUtfString( "version" );
		flag_new_user = p_data.GetBool( "flag_new_user" );
		daily_bonus_value = p_data.GetLong( "daily_bonus_value" );
		flag_daily_bonus = p_data.GetBool( "flag_daily_bonus" );
		// A new profile object is created on every call before its own Unpack reads the nested
		// object, so no profile data from an earlier message stays on this instance.
		profile_private = new CUserProfilePrivateS();
		profile_private.Unpack( p_data.GetSFSObject( "profile_private" ) );
		profile_public = new CUserProfilePublicS();
		profile_public.Unpack( p_data.GetSFSObject( "profile_public" ) );
		roomlist_tax_multiplier = p_data.GetInt( "roomlist_tax_multiplier" );
		roomlist_families = p_data.GetInt( "roomlist_families" );
		// The stakes arrive as an int array and are kept as the ArrayList built by
		// Util.GetArrayListFromArray.
		roomlist_stakes = Util.GetArrayListFromArray( p_data.GetIntArray( "roomlist_stakes" ) );

		game_shop = new ArrayList();
		
		// The list is rebuilt, then filled in array order. There is no null check, so game_shop
		// and each later array key must be present, because foreach over a null array throws
		// NullReferenceException. Each element must also be an object, since foreach casts it to
		// ISFSObject.
		foreach ( ISFSObject itemData in p_data.GetSFSArray( "game_shop" ) ) {
			CItemS itemS = new CItemS();
			itemS.Unpack( itemData );
			
			game_shop.Add( itemS );
		}
		
        game_collection = new ArrayList();
		foreach ( ISFSObject itemData in p_data.GetSFSArray( "game_collection" ) ) {
			CCollectibleS collectibleS = new CCollectibleS();
			collectibleS.Unpack( itemData );
			
			game_collection.Add( collectibleS );
		}
		
		// All four leaderboard lists follow the same pattern, with each entry unpacked into its
		// own CLeaderS. The _me lists come from their own keys and are not merged with the general
		// or monthly ones.
		leaderboards_general = new ArrayList();
		
		foreach ( ISFSObject itemData in p_data.GetSFSArray( "leaderboards_general" ) ) {
			CLeaderS lEntryS = new CLeaderS();
			lEntryS.Unpack( itemData );
			
			leaderboards_general.Add( lEntryS );
		}

		leaderboards_monthly = new ArrayList();
		
		foreach ( ISFSObject itemData in p_data.GetSFSArray( "leaderboards_monthly" ) ) {
			CLeaderS lEntryS = new CLeaderS();
			lEntryS.Unpack( itemData );
			
			leaderboards_monthly.Add( lEntryS );
		}
		
		leaderboards_monthly_me = new ArrayList();
		
		foreach ( ISFSObject itemData in p_data.GetSFSArray( "leaderboards_monthly_me" ) ) {
			CLeaderS lEntryS = new CLeaderS();
			lEntryS.Unpack( itemData );
			
			leaderboards_monthly_me.Add( lEntryS );
		}
		
		leaderboards_general_me = new ArrayList();
		
		foreach ( ISFSObject itemData in p_data.GetSFSArray( "leaderboards_general_me" ) ) {
			CLeaderS lEntryS = new CLeaderS();
			lEntryS.Unpack( itemData );
			
			leaderboards_general_me.Add( lEntryS );
		}		
    }
}
}
