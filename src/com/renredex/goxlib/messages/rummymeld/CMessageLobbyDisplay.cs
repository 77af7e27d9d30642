/*
 * Carries an unlock flag and the rooms_status int array as an ArrayList. Unlike
 * CMessageLobbyDisplayWeb, it has no room ids and no server index, so only the status values and
 * their order arrive.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummyboard;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageLobbyDisplay : SerializableSFSType, IQWebGLWrapper {

	public const	string			COMMAND_NAME		= "MSG_LOBBY_DISPLAY_MOBILE";
    
    public bool						unlock;
    public ArrayList				rooms_status;

	public					CMessageLobbyDisplay() {
	}

	public SFSObject Pack() {
		SFSObject data = new SFSObject();
		
		return data;
	}

    public void					Unpack (ISFSObject p_data) {
		unlock = p_data.GetBool( "unlock" );
		rooms_status = Util.GetArrayListFromArray( p_data.GetIntArray( "rooms_status" ) );
    }
}
}
