/*
 * Holds a single int, trump, just like CMessageIngameTrumpPick; only the command name
 * MSG_INGAME_TRUMP_UNDO differs between the two classes.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {
public class CMessageIngameTrumpUndo : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_INGAME_TRUMP_UNDO";

    public int						trump;

	public					CMessageIngameTrumpUndo() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		trump = p_data.GetInt( "trump" );
    }
}
}
