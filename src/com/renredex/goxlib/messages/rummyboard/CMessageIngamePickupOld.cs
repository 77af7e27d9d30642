using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Sent when the player is requesting to pick up an old card again (each player has only one chance to do this every hand)
	/// </summary>
	public class CMessageIngamePickupOld : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Request to take back an old card, which each player may do once per hand. Pack sends an
		/// empty object.
		/// </summary>
		public const string COMMAND_NAME = "MSG_INGAME_PICKUP_OLD";

        public int screen_index;
        public int card_index;

        public SFSObject Pack() {
			return new SFSObject();
		}

		public void Unpack(ISFSObject p_data) {
            screen_index = p_data.GetInt("screen_index");
            card_index = p_data.GetInt("card_index");
		}
	}
}
