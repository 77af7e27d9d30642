/*
 * Unpack reads the server index and unlock flag, then the room id and status int arrays, and Pack
 * returns an empty object.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

/// <summary>
/// Web lobby view: the server index, unlock, and the rooms' ids and statuses in the order sent.
/// </summary>
public class CMessageLobbyDisplayWeb : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_LOBBY_DISPLAY_WEB";
    
    public int						server_index;
    public bool						unlock;
    public ArrayList				rooms_ids;
    public ArrayList				rooms_status;

	public CMessageLobbyDisplayWeb() {
	}

	public SFSObject Pack() {
		SFSObject data = new SFSObject();
		
		return data;
	}

    public void					Unpack (ISFSObject p_data) {
		server_index = p_data.GetInt( "server_index" );
		unlock = p_data.GetBool( "unlock" );
		// The code does not compare the two arrays' lengths, so any pairing of ids and statuses by
		// index depends on the server sending both arrays the same size.
		rooms_ids = Util.GetArrayListFromArray( p_data.GetIntArray( "rooms_ids" ) );
		rooms_status = Util.GetArrayListFromArray( p_data.GetIntArray( "rooms_status" ) );
    }
}
}
