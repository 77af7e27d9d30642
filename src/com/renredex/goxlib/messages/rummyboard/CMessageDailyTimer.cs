using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.rummyboard;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// A message that returns if the daily timer on the store has timed out or not.
	/// If it has timed out then player will be awarded coins successfully.
	/// </summary>
	public class CMessageDailyTimer : SerializableSFSType, IQWebGLWrapper {
        /// <summary>
        /// Sent with an empty body as a request. The reply carries the timer value.
        /// </summary>
        public const string COMMAND_NAME = "MSG_DTIME";

        public SFSObject Pack() {
			return new SFSObject();
		}

		public void Unpack(ISFSObject p_data) {
            // Read as a long, so the server must send a long under the key "timer".
            timer = p_data.GetLong("timer");
        }

        public long timer;
    }
}
