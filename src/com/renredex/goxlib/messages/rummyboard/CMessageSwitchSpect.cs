/*
 * Reads a spectator switch notice carrying a screen index, a money amount and an is_active flag,
 * copying each key into the field of the same name.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummyboard;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummyboard {

public class CMessageSwitchSpect : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_SWITCH_SPECT";
    
    public int						screen_index;
	public long						money;
	public bool						is_active;

	public					CMessageSwitchSpect() {
	}

	/// <summary>
	/// No fields go out for this message, and Pack returns null rather than an empty object.
	/// </summary>
	public SFSObject Pack() {
		return null;
	}

    public void					Unpack (ISFSObject p_data) {
		screen_index = p_data.GetInt( "screen_index" );
		money = p_data.GetLong( "money" );
		is_active = p_data.GetBool( "is_active" );
    }
}
}
