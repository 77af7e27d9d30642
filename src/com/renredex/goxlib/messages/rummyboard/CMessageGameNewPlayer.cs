/*
 * Reads MSG_GAME_NEW_PL: the newcomer's seat index, active flag, money and public profile, each
 * from the key of the same name; Pack returns null.
 */
using com.renredex.goxlib.model.rummyboard;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Indicates that a new player has joined the room.
	/// </summary>
	public class CMessageGameNewPlayer : SerializableSFSType, IQWebGLWrapper {
		public const string COMMAND_NAME = "MSG_GAME_NEW_PL";

		public int index;
		public bool active;
		public long money;
		public CUserProfilePublicS profile;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack( ISFSObject p_data ) {
            index = p_data.GetInt("index");
            active = p_data.GetBool("active");
            money = p_data.GetLong("money");
            // profile is replaced by a new CUserProfilePublicS on every Unpack and filled from the
            // nested "profile" object, so an earlier instance is never reused.
            profile = new CUserProfilePublicS();
            profile.Unpack(p_data.GetSFSObject("profile"));
        }
	}
}
