/*
 * Reads MSG_ITEM_SELECT, which describes one item by shop icon name, permanence flag and item id,
 * together with a screen index; each field comes from the key of the same name, and Pack returns
 * null.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// This indicates that an item has been purchased (broadcast)
	/// </summary>
	public class CMessageItemSelect : SerializableSFSType, IQWebGLWrapper {
		public const string COMMAND_NAME = "MSG_ITEM_SELECT";

		public string shop_icon;
		public bool permanent;
		public int item_id;
		public int screen_index;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
			shop_icon = p_data.GetUtfString("shop_icon");
			permanent = p_data.GetBool("permanent");
			item_id = p_data.GetInt("item_id");
			screen_index = p_data.GetInt("screen_index");
        }
	}
}
