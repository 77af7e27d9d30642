/*
 * Carries a shop icon string, a permanent flag, an item id and a screen index, each read from the
 * key of the same name. Pack sends no fields, so the class is only filled by Unpack.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageItemSelect : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_ITEM_SELECT";
    
    public string					shop_icon;
    public bool						permanent;
    public int						item_id;
    public int						screen_index;

	public					CMessageItemSelect() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		shop_icon = p_data.GetUtfString( "shop_icon" );
		permanent = p_data.GetBool( "permanent" );
		item_id = p_data.GetInt( "item_id" );
		screen_index = p_data.GetInt( "screen_index" );
    }
}
}
