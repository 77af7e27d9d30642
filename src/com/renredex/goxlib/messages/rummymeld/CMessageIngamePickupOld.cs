/*
 * Reads two ints, screen_index and card_index. Unlike CMessageIngamePickupNew it has no
 * current_card field, and Pack returns an empty object.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageIngamePickupOld : SerializableSFSType, IQWebGLWrapper {

	public const	string			COMMAND_NAME		= "MSG_INGAME_PICKUP_OLD";

    public int						screen_index;
    public int						card_index;

	public					CMessageIngamePickupOld() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		screen_index = p_data.GetInt( "screen_index" );
		card_index = p_data.GetInt( "card_index" );
    }
}
}
