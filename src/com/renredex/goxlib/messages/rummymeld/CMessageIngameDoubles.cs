/*
 * Carries two int counts, doubles_small and doubles_large, read straight from the keys of the same
 * names; Pack returns an empty object.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {
public class CMessageIngameDoubles : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_INGAME_DOUBLES";
    
    public int						doubles_small;
	public int						doubles_large;

	public					CMessageIngameDoubles() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		doubles_small = p_data.GetInt( "doubles_small" );
		doubles_large = p_data.GetInt( "doubles_large" );
    }
}
}
