/*
 * Carries one long value, timer, read from the "timer" key; Pack returns an empty object, so
 * nothing is sent with it.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummyboard;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageDailyTimer : SerializableSFSType, IQWebGLWrapper {

	public const	string			COMMAND_NAME		= "MSG_DTIME";
	
	public long						timer;

	public					CMessageDailyTimer() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

	public void					Unpack (ISFSObject p_data) {
		timer = p_data.GetLong( "timer" );
	}
}
}
