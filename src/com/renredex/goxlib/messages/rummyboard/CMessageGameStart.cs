using System.Collections;
using com.renredex.goxlib.model.rummyboard;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Indicates the game has started in the current room.  This is broadcast (so anyone in the room can see it)
	/// </summary>
	public class CMessageGameStart : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Broadcast when the game starts. It carries the countdown and everyone's balances.
		/// </summary>
		public const string COMMAND_NAME = "MSG_GAME_START";

		public int seconds;
		public ArrayList money_updates;

		public SFSObject Pack() {
			return null;
		}

        public void Unpack(ISFSObject p_data)
        {
            seconds = p_data.GetInt ("seconds");

            // The list is rebuilt on every unpack. Each entry is a CPlayerMoneyUpdateS, kept in
            // the server's order.
            money_updates = new ArrayList ();

            // Nothing here checks for a missing array, so the server is expected to always send
            // "money_updates".
            SFSArray _moneyArray = (SFSArray)p_data.GetSFSArray ("money_updates");
			for( int i = 0; i < _moneyArray.Size(); i++ ) {
				CPlayerMoneyUpdateS _item = new CPlayerMoneyUpdateS();
                _item.Unpack(_moneyArray.GetSFSObject(i));
                money_updates.Add( _item );
			}
            
		}
	}
}
