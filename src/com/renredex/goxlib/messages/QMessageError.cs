/*
 * Reads a MSG_ERROR payload into three string fields; Pack returns null, so this type only unpacks
 * data.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages {
	public class QMessageError : SerializableSFSType, IQWebGLWrapper {
		public const string COMMAND_NAME = "MSG_ERROR";

		public string type;
		public string behavior;

		public string extraText;

		public SFSObject Pack() {
			return null;
		}

		/// <summary>
		/// Each field takes the UTF string stored under the key of the same name.
		/// </summary>
		public void Unpack(ISFSObject p_data) {
			type = p_data.GetUtfString("type");
			behavior = p_data.GetUtfString("behavior");
			extraText = p_data.GetUtfString("extraText");
		}
	}
}
