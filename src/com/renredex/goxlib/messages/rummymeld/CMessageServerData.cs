/*
 * Reads one integer, servers, from a server message; Unpack is the only method that fills state,
 * and Pack returns an empty SFSObject.
 */
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummymeld
{
    public class CMessageServerData : SerializableSFSType, IQWebGLWrapper
    {
        public const string COMMAND_NAME = "MSG_SERVER_DATA";

        public int servers;

        public CMessageServerData()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            // A fresh instance keeps servers at zero until Unpack runs.
            servers = p_data.GetInt("servers");
        }
    }
}
