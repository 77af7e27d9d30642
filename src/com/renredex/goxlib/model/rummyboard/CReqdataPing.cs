/*
 * Ping request with no fields; Unpack does nothing.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataPing : SerializableSFSType, IQWebGLWrapper
    {
        public static string COMMAND_NAME = "REQ_PING";

        public CReqdataPing()
        {
        }

        public SFSObject Pack()
        {
            // Returns null, not an empty SFSObject like the other requests, so code using Pack's
            // result must allow for null.
            return null;
        }

        public void Unpack(ISFSObject p_data)
        {
        }

    }
}
