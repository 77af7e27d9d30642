/*
 * Reports that the player at a given index left, along with an is_robot flag; Unpack reads both
 * keys and Pack returns an empty object with no fields.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageGameExitPlayer : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_EXIT_PLAYER";
    
    public int						index;
	public bool						is_robot;

	public					CMessageGameExitPlayer() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		index = p_data.GetInt( "index" );
		is_robot = p_data.GetBool( "is_robot" );
    }
}
}
