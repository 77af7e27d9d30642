/*
 * Marks MSG_SHUTDOWN with no payload: Pack returns null and Unpack reads nothing, so the message
 * has no fields of its own.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages {
	public class QMessageShutdown : SerializableSFSType, IQWebGLWrapper {
		public const string COMMAND_NAME = "MSG_SHUTDOWN";

		public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
		}
	}
}
