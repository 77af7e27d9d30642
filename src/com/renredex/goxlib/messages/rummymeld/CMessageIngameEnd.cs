using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

/// <summary>
/// End-of-hand message. Unpack reads nothing, so every field keeps its default after unpacking.
/// </summary>
public class CMessageIngameEnd : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_INGAME_END";
    
    public ArrayList				winners;
	public ArrayList				money_updates;
	public int						hand_index;
	public ArrayList				winning_hand;
	public ArrayList				profile_updates;
	public bool						have_I_played;

	public long						exp_current;
	public long						exp_needed;

	public					CMessageIngameEnd() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {

    }
}
}
