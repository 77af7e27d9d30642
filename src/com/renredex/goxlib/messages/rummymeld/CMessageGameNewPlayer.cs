/*
 * Announces a player taking a seat, with a seat index, an active flag, money and a public profile.
 * Unpack builds a new CUserProfilePublicS on each call and hands it the nested profile object.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {
public class CMessageGameNewPlayer : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_GAME_NEW_PL";
    
    public int						index;
	public bool						active;
	public long						money;
	public CUserProfilePublicS profile;

	public					CMessageGameNewPlayer() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		index = p_data.GetInt( "index" );
		active = p_data.GetBool( "active" );
		money = p_data.GetLong( "money" );
		profile = new CUserProfilePublicS();
		profile.Unpack( p_data.GetSFSObject( "profile" ) );
    }
}
}
