/*
 * Chat request sent under REQ_CHAT; Unpack reads nothing back, so text only travels outward.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    /// <summary>
    /// Chat request: Pack places text in the payload.
    /// </summary>
    public class CReqdataChat : SerializableSFSType, IQWebGLWrapper
    {
        /// <summary>
        /// Unlike the message classes, COMMAND_NAME is a static field, not a const, so it can't
        /// serve as a switch case label.
        /// </summary>
        public static string COMMAND_NAME = "REQ_CHAT";
        public string text;

        public CReqdataChat()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();
            data.PutUtfString("text", text);
            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
        }

    }
}
