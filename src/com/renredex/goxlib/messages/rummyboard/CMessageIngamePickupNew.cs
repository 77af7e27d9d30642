using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// This is sent in response to the player tried to pick up the current card (MSG_INGAME_PICKUP_NEW), the response will be broadcast (next turn)
	/// </summary>
	public class CMessageIngamePickupNew : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Reply to a pickup of the current card. Both values are card indices.
		/// </summary>
		public const string COMMAND_NAME = "MSG_INGAME_PICKUP_NEW";

		public int current_card;
        public int card_index;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
			current_card = p_data.GetInt("current_card");
			card_index = p_data.GetInt("card_index");
		}
	}
}
