using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.rummyboard;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Message received by every player in the game when a hand is first started in a room.
	/// </summary>
	public class CMessageIngameStart : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Start of a hand, sent to everyone in the room.
		/// </summary>
		public const string COMMAND_NAME = "MSG_INGAME_START";

        public int refuser;                             // The player that refused the hand, will always be the dealer (1)
        public long pot;                                // the size of the pot for this hand
        public int current_card;                        // The current card pickable
        public int trump;                               // The trump suit
        public int turn;                                // the player that will have their turn to arrange their cards first
        public long stake;                              // The base price for the pot (will change after declares)
        /// <summary>
        /// An empty cards array means the player was dealt no cards.
        /// </summary>
        public ArrayList cards;                         // the hand (randomized cards) that the player has been dealt, send cards:[] to indicate no cards have been received
        public ArrayList money_updates;                 // the money updates from any change (pot size update as well as the amount for each player)
        public ArrayList profile_updates;                 // the profile updates from any change (level and exp)

        public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
			refuser = p_data.GetInt("refuser");
			current_card = p_data.GetInt("current_card");
			trump = p_data.GetInt("trump");
            turn = p_data.GetInt( "turn" );
            pot = p_data.GetLong( "pot" );
            stake = p_data.GetLong( "stake" );

            // Card indices in the order dealt. Later messages refer to cards by these same
            // indices.
            cards = Util.GetArrayListFromArray( p_data.GetIntArray( "cards" ) );

            ISFSArray _items;
            money_updates = new ArrayList();
            _items = p_data.GetSFSArray("money_updates" );
            // This loop has no null check, so the server must always send "money_updates", even
            // when it is empty.
            for( int i = 0; i < _items.Size(); i++ ) {
                CPlayerMoneyUpdateS _item = new CPlayerMoneyUpdateS();
                _item.Unpack( _items.GetSFSObject( i ) );
                money_updates.Add( _item );
            }

            profile_updates = new ArrayList();
            _items = p_data.GetSFSArray("profile_updates");
            // Profile updates here are the start variant, CProfileUpdateStartS, while NEXT_TURN
            // uses CProfileUpdateEndS.
            for( int i = 0; i < _items.Size(); i++ ) {
                CProfileUpdateStartS _item = new CProfileUpdateStartS();
                _item.Unpack( _items.GetSFSObject( i ) );
                profile_updates.Add( _item );
            }
        }
	} 
}
