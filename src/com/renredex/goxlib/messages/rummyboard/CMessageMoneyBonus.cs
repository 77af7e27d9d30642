using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// A message that is sent to the player containing the money reward given to them for joining the room
	/// </summary>
	public class CMessageMoneyBonus : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Bonus given for joining a room. money_bonus is the amount added and money_total is the
		/// balance after it.
		/// </summary>
		public const string COMMAND_NAME = "MSG_MONEY_BONUS";

		public long money_bonus;
		public long money_total;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
			money_bonus = p_data.GetInt("money_bonus");
			money_total = p_data.GetInt("money_total");
		}
	}
}
