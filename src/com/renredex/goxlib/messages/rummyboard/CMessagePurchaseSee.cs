using System.Collections;
using com.renredex.goxlib.model.rummyboard;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Item rush in game to be broadcast to the room
	///  - This item is generated from Wheel. "Rush" is just a synonym for an item with duration.
	/// </summary>
	public class CMessagePurchaseSee : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Broadcast of a timed item from the wheel, aimed at the target seats.
		/// </summary>
		public const string COMMAND_NAME = "MSG_PURCHASE_SEE";

		public int source_index;
		public ArrayList target_indexes;
		public CItemS item;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack( ISFSObject p_data ) {
			source_index = p_data.GetInt( "source_index" );
            // Seat indices that the item affects. There can be several.
            target_indexes = Util.GetArrayListFromArray(p_data.GetIntArray("target_indexes"));
            item = new CItemS();
            item.Unpack(p_data.GetSFSObject("item"));
        }
	}
}
