using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.rummyboard;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// This is given back to the user after purchasing an item in the game.  Typically you can do this anywhere in the lobby, even outside of a room
    /// A confirmation from the server
	/// </summary>
	public class CMessagePurchaseDo : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Purchase confirmation. money and synevo are the balances after the purchase.
		/// </summary>
		public const string COMMAND_NAME = "MSG_PURCHASE_DO";

		public long money;
		public int synevo;
		public CItemS my_item;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
			money = p_data.GetLong("money");
			synevo = p_data.GetInt("synevo");
			// my_item stays null when the reply has no item, so check it before use.
			if( p_data.GetSFSObject( "my_item" ) != null ) {
				my_item = new CItemS();
                my_item.Unpack( p_data.GetSFSObject( "my_item" ) );
			}
        }
	}
}
