using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Synevo bonus when the player joned the room.  Sent directly to individual players
	/// </summary>
	public class CMessageSynevoBonus : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Bonus sent only to the player who joined.
		/// </summary>
		public const string COMMAND_NAME = "MSG_SYNEVO_BONUS";

		/// <summary>
		/// synevo_bonus is the amount added. synevo_total is the balance after it, so the client can show
		/// the total as given.
		/// </summary>
		public long synevo_bonus;
		public long synevo_total;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
			synevo_bonus = p_data.GetLong("synevo_bonus");
			synevo_total = p_data.GetLong("synevo_total");
		}
	}
}
