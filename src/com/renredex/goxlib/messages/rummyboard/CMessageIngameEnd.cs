using com.renredex.goxlib.model.rummyboard;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using System.Collections;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// A hand has finished.  This is sent to all players.  It's just like the Next_Turn message except:
	/// the declare has succeeded (exchanges or melds are included)
	/// this hand has finished (the winners[] array is valid)
	/// </summary>
	public class CMessageIngameEnd : SerializableSFSType , IQWebGLWrapper {
		/// <summary>
		/// End of a hand. It is shaped like NEXT_TURN, but winners is always valid here.
		/// </summary>
		public const string COMMAND_NAME = "MSG_INGAME_END";

		public ArrayList winners;
		public ArrayList money_updates;
		public int hand_index;
		/// <summary>
		/// Card indices, using the same numbering as the cards in IngameStart.
		/// </summary>
		public ArrayList winning_hand;                  // the card indices of the cards in the winning hand
        public ArrayList profile_updates;               // the updates in profile in ingames
        public bool have_I_played;
        public long exp_current;
        public long exp_needed;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack( ISFSObject p_data ) {
            hand_index = p_data.GetInt( "hand_index" );
            exp_current = p_data.GetLong( "exp_current" );
            exp_needed = p_data.GetLong( "exp_needed" );
            have_I_played = p_data.GetBool( "have_I_played" );

            winners = new ArrayList();
            int[] _intArr = p_data.GetIntArray( "winners" );
            if( _intArr != null && _intArr.Length > 0 ) {
                winners = Util.GetArrayListFromArray( _intArr );
            }

            winning_hand = new ArrayList();
            _intArr = p_data.GetIntArray( "winning_hand" );
            if( _intArr != null && _intArr.Length > 0 ) {
                winning_hand = Util.GetArrayListFromArray( _intArr );
            }

            money_updates = new ArrayList();
            ISFSArray _items = p_data.GetSFSArray( "money_updates" );
            if( _items != null && _items.Size() > 0 ) {
                for( int i = 0; i < _items.Size(); i++ ) {
                    CPlayerMoneyUpdateS _item = new CPlayerMoneyUpdateS();
                    _item.Unpack( _items.GetSFSObject( i ) );
                    money_updates.Add( _item );
                }
            }

            profile_updates = new ArrayList();
            _items = p_data.GetSFSArray( "profile_updates" );
            if( _items != null && _items.Size() > 0 ) {
                for( int i = 0; i < _items.Size(); i++ ) {
                    CProfileUpdateEndS _item = new CProfileUpdateEndS();
                    _item.Unpack( _items.GetSFSObject( i ) );
                    profile_updates.Add( _item );
                }
            }
        }
	}
}
