using System.Collections;
using com.renredex.goxlib.model.rummyboard;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Received when a turn has ended (this is broadcast)
	/// </summary>
	public class CMessageIngameNextTurn : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Broadcast at the end of each turn. It is the main state update during a hand.
		/// </summary>
		public const string COMMAND_NAME = "MSG_INGAME_NEXT_TURN";

		public int token;                               // this is always == 0
		public int game_state;
		public int seconds;                             // time in seconds timeout allowed
        /// <summary>
        /// -1 means no player triggered a meld on this turn.
        /// </summary>
        public int meld_trigger;                        // the player that triggered this meld ( -1 if none )
        public int turn;                                // the index of this current turn player
        public int pickedup;                            // the option (O_PICKUP_OLD or O_PICKUP_NEW) that caused this message to be sent
        public int card;                                // the card where the option taken was for (either the card index or the card picked up
        /// <summary>
        /// -1 means there is no card on the table that can be picked up.
        /// </summary>
        public int current_card;                        // the current card on the table (is -1 if it not available)
        public bool ok;                                  // success or not of the previous option taken in the form of true or false
        public ArrayList new_melds;                     // the melds that were just created
        public ArrayList new_stolen;                    // the stolen sets
        public int new_points;                          // the points rolled up from the melds just created
        public ArrayList winners;                       // the index of the player (s) that had declared and won (can show multiple at the end as well)
        public ArrayList money_updates;                 // the updated money each player has, has the index of the player
        public ArrayList profile_updates;               // the updates in profile in ingames
        public bool have_I_played;
        public long exp_current;
        public long exp_needed;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
            token = p_data.GetInt( "token" );
            exp_current = p_data.GetLong( "exp_current" );
            exp_needed = p_data.GetLong( "exp_needed" );
            game_state = p_data.GetInt("game_state");
			seconds = p_data.GetInt("seconds");
            meld_trigger = p_data.GetInt("meld_trigger");
            turn = p_data.GetInt("turn");
			pickedup = p_data.GetInt("pickedup");
			card = p_data.GetInt("card");
            current_card = p_data.GetInt( "current_card" );
            new_points = p_data.GetInt( "new_points" );
            ok = p_data.GetBool("ok");
            have_I_played = p_data.GetBool("have_I_played");

            winners = new ArrayList();
            // winners starts as an empty list, so callers never get null when there are no
            // winners.
            int[] _intArr = p_data.GetIntArray( "winners" );
            if( _intArr != null && _intArr.Length > 0 ) {
                winners = Util.GetArrayListFromArray( p_data.GetIntArray( "winners" ) );
            }

            #region Meld
            // "new_melds": [[index0, index1, index2],[index3, index4, index5],...],
            // new_melds is an array of array of card indices

            new_melds = new ArrayList();
            // Each entry in "new_melds" is an int array of card indices. Each meld becomes its own
            // inner ArrayList.
            ISFSArray _items = p_data.GetSFSArray("new_melds" );
            // A missing or empty array leaves new_melds empty rather than null.
            if( _items != null && _items.Size() > 0 ) {
                for( int i = 0; i < _items.Size(); i++ ) {
                    new_melds.Add(Util.GetArrayListFromArray(_items.GetIntArray( i ) ) );
                }
            }
            #endregion

            #region Steal
            // Each stolen entry is an object with a screen index and a card index, unpacked into
            // CStealS.
            new_stolen = new ArrayList();
            //  "new_stolen": [["screen_index":index,"card_index":cardindex], ... ]
            _items = p_data.GetSFSArray( "new_stolen" );
            // The same variable is reused for each array. It is reassigned before every loop, so
            // no earlier value carries over.
            if( _items != null && _items.Size() > 0 ) {
                for( int i = 0; i < _items.Size(); i++ ) {
                    CStealS _c = new CStealS();
                    _c.Unpack( _items.GetSFSObject( i ) );
                    new_stolen.Add( _c );
                }
            }
            #endregion

            // Balances are per player and follow the server's order.
            money_updates = new ArrayList();

            #region Money Update
            _items = p_data.GetSFSArray("money_updates" );
            if( _items != null && _items.Size() > 0 ) {
                for( int i = 0; i < _items.Size(); i++ ) {
                    CPlayerMoneyUpdateS _item = new CPlayerMoneyUpdateS();
                    _item.Unpack( _items.GetSFSObject( i ) );
                    money_updates.Add( _item );
                }
            }
            #endregion

            // Entries are end-of-turn profile changes, CProfileUpdateEndS, which is not the start
            // variant used in IngameStart.
            profile_updates = new ArrayList();
            #region Profile Update
            // A missing array leaves profile_updates empty, so callers can loop over it without
            // checking for null.
            _items = p_data.GetSFSArray("profile_updates");
            if( _items != null && _items.Size() > 0 ) {
                for( int i = 0; i < _items.Size(); i++ ) {
                    CProfileUpdateEndS _item = new CProfileUpdateEndS();
                    _item.Unpack( _items.GetSFSObject( i ) );
                    profile_updates.Add( _item );
                }
            }
            #endregion
        }
	}
}
