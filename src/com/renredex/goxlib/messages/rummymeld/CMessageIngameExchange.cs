/*
 * Carries a token, a seconds count and the exchange int array. Unpack wraps the array in an
 * ArrayList via Util.GetArrayListFromArray without the null guard that CMessageIngameEnd uses for
 * its int arrays.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageIngameExchange : SerializableSFSType, IQWebGLWrapper {

	public const	string			COMMAND_NAME		= "MSG_INGAME_EXCHANGE";

	public long						token;
    public int						seconds;
	public ArrayList				exchange;

	public					CMessageIngameExchange() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

	public void					Unpack (ISFSObject p_data) {
		token = p_data.GetLong( "token" );
		seconds = p_data.GetInt( "seconds" );
		exchange = Util.GetArrayListFromArray( p_data.GetIntArray( "exchange" ) );
    }
}
}
