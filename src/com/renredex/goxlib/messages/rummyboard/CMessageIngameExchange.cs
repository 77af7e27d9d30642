using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Only called when the player needs to exchange cards.  Only sent to the player that needs to exchange
	/// </summary>
	public class CMessageIngameExchange : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Sent only to the player who must exchange. exchange lists the card indices involved.
		/// </summary>
		public const string COMMAND_NAME = "MSG_INGAME_EXCHANGE";

		public long token;
		/// <summary>
		/// The time limit in seconds for making the exchange.
		/// </summary>
		public int seconds;
		public ArrayList exchange;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack(ISFSObject p_data) {
			token = p_data.GetLong("token");
			seconds = p_data.GetInt("seconds");
            exchange = Util.GetArrayListFromArray(p_data.GetIntArray("exchange"));
		}
	}
}
