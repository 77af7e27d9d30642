/*
 * Signals a cancelled game by its command name alone: Unpack reads no keys and Pack returns an
 * empty object, so the class has no state.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {
public class CMessageGameCancel : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_GAME_CANCEL";

	public				CMessageGameCancel() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {

    }
}
}
