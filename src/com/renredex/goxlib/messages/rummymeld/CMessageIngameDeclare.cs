/*
 * Carries a token, a seconds count and the doubles int array, which is converted to an ArrayList.
 * The token is a long here and is read with GetLong.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageIngameDeclare : SerializableSFSType, IQWebGLWrapper {

	public const	string			COMMAND_NAME		= "MSG_INGAME_DECLARE";

	public long						token;
    public int						seconds;
	public ArrayList				doubles;

	public				CMessageIngameDeclare() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

	public void					Unpack (ISFSObject p_data) {
		token = p_data.GetLong( "token" );
		seconds = p_data.GetInt( "seconds" );
		doubles = Util.GetArrayListFromArray( p_data.GetIntArray( "doubles" ) );
	}
}
}
