/*
 * Marks MSG_GAME_CANCEL with no payload: Pack returns null and Unpack ignores its argument, so the
 * object carries no fields.
 */
using com.renredex.goxlib.model.rummyboard;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	public class CMessageGameCancel : SerializableSFSType, IQWebGLWrapper {
		public const string COMMAND_NAME = "MSG_GAME_CANCEL";

		public SFSObject Pack() {
			return null;
		}

		public void Unpack( ISFSObject p_data ) {
		}
	}
}
