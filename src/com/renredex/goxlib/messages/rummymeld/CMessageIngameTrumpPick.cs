/*
 * Holds a single int, trump, read from the "trump" key, and Pack returns an empty object. It has
 * the same shape as CMessageIngameTrumpUndo and differs from it only in command name.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageIngameTrumpPick : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_INGAME_TRUMP_PICK";

    public int						trump;

	public					CMessageIngameTrumpPick() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		trump = p_data.GetInt( "trump" );
    }
}
}
