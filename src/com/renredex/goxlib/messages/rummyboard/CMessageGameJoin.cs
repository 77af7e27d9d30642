/*
 * Unpacks MSG_GAME_JOIN into the joined room's state: a list of CPlayerS seats, room id and state,
 * seconds, token, stake, game data and optional reconnect data. Pack returns null. Dump turns the
 * unpacked fields into newline-separated debug text and relies on Unpack having filled players and
 * game_data first.
 */
using System.Collections;
using com.renredex.goxlib.model.rummyboard;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Indicates this user has joined the specified room, you will be gotten the room data & player info for the users already in the room.
	/// (this will be followed by any MSG_GAME_NEW_PL messages)
	/// </summary>
	public class CMessageGameJoin : SerializableSFSType, IQWebGLWrapper {
		public const string COMMAND_NAME = "MSG_GAME_JOIN";

		public ArrayList players;
		public int room_id;
		public int room_state;
		public int seconds;
		public long token;
		public long stake;
		public CGameDataS game_data;
		public CPlayerReconnectDataS reconnect_data;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack( ISFSObject p_data ) {
			players = new ArrayList();
			SFSArray _playersArray = (SFSArray)p_data.GetSFSArray( "players" );
			// Each array element becomes its own CPlayerS, added in array order, so the list
			// position i used later by Dump matches the server's array index.
			for( int i = 0; i < _playersArray.Size(); i++ ) {
				CPlayerS _item = new CPlayerS();
                _item.Unpack(_playersArray.GetSFSObject(i));
                players.Add( _item );
			}
			room_id = p_data.GetInt( "room_id" );
			room_state = p_data.GetInt( "room_state" );
			seconds = p_data.GetInt( "seconds" );
			token = p_data.GetLong( "token" );
			stake = p_data.GetLong( "stake" );
			// game_data is always created and unpacked, while reconnect_data is only created when
			// the nested object is present and otherwise keeps its previous value, which is null
			// on a fresh instance.
			game_data = new CGameDataS();
			game_data.Unpack( p_data.GetSFSObject( "game_data" ) );
            if( p_data.GetSFSObject( "reconnect_data" ) != null ) {
                reconnect_data = new CPlayerReconnectDataS();
                reconnect_data.Unpack( p_data.GetSFSObject( "reconnect_data" ) );
            }
        }
        
        /// <summary>
        /// Call only after Unpack, because players.Count and game_data.Dump() are read without null
        /// checks. Example: two players where the second has no profile give "Player index:0 name",
        /// "- scr index: 2", then "Player index: 1 profile null".
        /// </summary>
        public string Dump() {
            string _sOut = string.Empty;
            for( int i = 0; i < players.Count; i++ ) {
                // Each entry is cast back to CPlayerS, so the list must hold only CPlayerS objects
                // or nulls.
                if( ( CPlayerS ) players[ i ] != null ) {
                    if( ( ( CPlayerS ) players[ i ] ).public_profile != null ) {
                        _sOut += "Player index:" + i + " " + ( ( CPlayerS ) players[ i ] ).public_profile.username + "\n";
                        _sOut += "- scr index: " + ( ( CPlayerS ) players[ i ] ).screen_index + "\n";
                    } else {
                        _sOut += "Player index: " + i + " profile null \n";
                    }
                } else {
                    _sOut += "Player index: " + i + " array entry null \n";
                }
            }
            _sOut += "room_id: " + room_id + "\n";
            _sOut += "room_state: " + room_state + "\n";
            _sOut += "seconds: " + seconds + "\n";
            _sOut += "token: " + token + "\n";
            _sOut += "stake: " + stake + "\n";
            // The nested Dump output is inserted as is, so any line breaks it contains end up
            // inside this text.
            _sOut += "game_data: " + game_data.Dump() + "\n";
            if( reconnect_data != null ) {
                _sOut += "reconnect_data: " + reconnect_data.Dump() + "\n";
            } else {
                _sOut += "reconnect_data is null\n";
            }
            return _sOut;
        }
	}
}
