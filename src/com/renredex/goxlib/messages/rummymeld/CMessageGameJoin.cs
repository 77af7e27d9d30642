/*
 * Builds the state a client gets on joining a game room: the player list, room id and state, a
 * seconds count, token, stake, the game data and, when sent, reconnect data. Unpack fills the
 * player list first, then the scalars, then the nested objects.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageGameJoin : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_GAME_JOIN";

    public ArrayList				players;
	public int						room_id;
	public int						room_state;
    public int						seconds;
	public long						token;
	public long						stake;

	public CGameDataS				game_data;
	public CPlayerReconnectDataS	reconnect_data;

	public					CMessageGameJoin() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		players = new ArrayList();
		// The players array is required because it is read by index, so a null array would throw
		// on Size(). Each element becomes a new CPlayerS, in array order.
		SFSArray playersData = (SFSArray)p_data.GetSFSArray( "players" );
		for ( int t = 0 ; t < playersData.Size() ; ++t ) {
			CPlayerS playerS = new CPlayerS();
			playerS.Unpack( playersData.GetSFSObject( t ) );
			
			players.Add( playerS );
		}
		
		room_id = p_data.GetInt( "room_id" );
		room_state = p_data.GetInt( "room_state" );
		seconds = p_data.GetInt( "seconds" );
		token = p_data.GetLong( "token" );
		stake = p_data.GetLong( "stake" );
		game_data = new CGameDataS();
		game_data.Unpack( p_data.GetSFSObject( "game_data" ) );
		// reconnect_data is only built when the key holds an object. Otherwise the field keeps its
		// old value, which is null on a new instance, so readers must check it.
		if (p_data.GetSFSObject( "reconnect_data" ) != null) {
			reconnect_data = new CPlayerReconnectDataS();
			reconnect_data.Unpack( p_data.GetSFSObject( "reconnect_data" ) );
		}
    }
}
}
