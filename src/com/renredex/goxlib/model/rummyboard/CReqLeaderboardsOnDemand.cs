/*
 * Request type with no data fields, identified only by its static COMMAND_NAME string; Pack
 * returns null and Unpack reads nothing from incoming data.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqLeaderboardsOnDemand : SerializableSFSType, IQWebGLWrapper
    {
        public static string COMMAND_NAME = "REQ_LOBBYONDEMAND";

        public CReqLeaderboardsOnDemand()
        {

        }

        public SFSObject Pack()
        {
            return null;
        }

        public void Unpack(ISFSObject p_data)
        {
            
        }
    }
}
