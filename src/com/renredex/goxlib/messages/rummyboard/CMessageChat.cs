/*
 * Reads a MSG_CHAT payload: the sender's integer uid, the username, and two text fields, message
 * and raw_message, each taken from the key of the same name; Pack returns null.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	public class CMessageChat : SerializableSFSType, IQWebGLWrapper {
		public const string COMMAND_NAME = "MSG_CHAT";

		public int uid;
		public string message;
		public string username;

		public string raw_message;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
			uid = p_data.GetInt("uid");
			message = p_data.GetUtfString("message");
			username = p_data.GetUtfString("username");
			raw_message = p_data.GetUtfString("raw_message");
		}
	}
}
