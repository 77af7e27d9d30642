/*
 * Reads three ints, trump, screen_index and points, from the keys of the same names; Pack returns
 * an empty object. CMessageIngameTrumpPick and CMessageIngameTrumpUndo hold only trump.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageIngameTrumpDeclare : SerializableSFSType, IQWebGLWrapper {

	public const	string			COMMAND_NAME		= "MSG_INGAME_TRUMP_DECLARE";

	public int						trump;
    public int						screen_index;
    public int						points;

	public				CMessageIngameTrumpDeclare() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		trump = p_data.GetInt( "trump" );
		screen_index = p_data.GetInt( "screen_index" );
		points = p_data.GetInt( "points" );
    }
}
}
