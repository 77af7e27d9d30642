/*
 * Holds a chat line from the server: the sender's uid and username, plus the text in two string
 * fields, message and raw_message, each read from the key of the same name. Pack sends no fields,
 * so the class is only filled by Unpack.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageChat : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_CHAT";
    
    public int						uid;
    public string					message;
	public string					username;
	public string					raw_message;

	public			CMessageChat() {
	}

	public SFSObject Pack() {
		SFSObject        data   = new SFSObject();
		
		return data;
	}

    public void					Unpack (ISFSObject p_data) {
		uid = p_data.GetInt( "uid" );
		message = p_data.GetUtfString( "message" );
		username = p_data.GetUtfString( "username" );
		raw_message = p_data.GetUtfString( "raw_message" );
	}
}
}
