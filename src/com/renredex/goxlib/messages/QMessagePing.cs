/*
 * Represents MSG_PING: Pack sends an empty object, and Unpack copies the integer under the "tag"
 * key into tag.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages {
	public class QMessagePing : SerializableSFSType, IQWebGLWrapper {
		public const string COMMAND_NAME = "MSG_PING";

		public SFSObject Pack() {
			return new SFSObject();
		}

		public void Unpack(ISFSObject p_data) {
			tag = p_data.GetInt("tag");
		}

		public int tag;
	}
}
