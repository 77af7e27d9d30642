using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {
/// <summary>
/// Bonus award. synevo_bonus and synevo_total are stored exactly as the server sends them.
/// </summary>
public class CMessageSynevoBonus : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_SYNEVO_BONUS";

	public long 					synevo_bonus;
	public long 					synevo_total;

	public CMessageSynevoBonus() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		synevo_bonus = p_data.GetLong("synevo_bonus");
		synevo_total = p_data.GetLong("synevo_total");
    }
}
}
