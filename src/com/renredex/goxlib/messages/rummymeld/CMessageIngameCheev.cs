/*
 * Reports achievements for the user with the given uid. It carries two string arrays, new_cheevz
 * and new_recent_cheevz, each converted to an ArrayList by Util.GetArrayListFromArray, and Pack
 * sends no fields.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageIngameCheev : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_INGAME_CHEEV";
    
    public int						uid;
	public ArrayList				new_cheevz;
	public ArrayList				new_recent_cheevz;

	public					CMessageIngameCheev() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		uid = p_data.GetInt( "uid" );
		new_cheevz = Util.GetArrayListFromArray( p_data.GetUtfStringArray( "new_cheevz" ) );
		new_recent_cheevz = Util.GetArrayListFromArray( p_data.GetUtfStringArray( "new_recent_cheevz" ) );
    }
}
}
