/*
 * Reads two ints, current_card and card_index, from the keys of the same names, and Pack sends
 * nothing. CMessageIngamePickupOld has the same shape except that it holds screen_index in place
 * of current_card.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageIngamePickupNew : SerializableSFSType, IQWebGLWrapper {

	public const	string			COMMAND_NAME		= "MSG_INGAME_PICKUP_NEW";

	public int						current_card;
    public int						card_index;

	public					CMessageIngamePickupNew() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		current_card = p_data.GetInt( "current_card" );
		card_index = p_data.GetInt( "card_index" );
    }
}
}
