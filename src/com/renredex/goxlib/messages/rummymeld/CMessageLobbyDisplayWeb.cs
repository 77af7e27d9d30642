using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

/// <summary>
/// Web lobby view. Unpack reads only server_index and unlock, so rooms_ids and rooms_status stay
/// null after unpacking.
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
    }
}
}
