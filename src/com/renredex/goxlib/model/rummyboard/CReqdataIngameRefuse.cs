/*
 * Refuse request with no fields; Pack returns an empty SFSObject and Unpack does nothing, so the
 * command name REQ_INGAME_REFUSE is the whole message.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataIngameRefuse : SerializableSFSType, IQWebGLWrapper
    {
        public static string COMMAND_NAME = "REQ_INGAME_REFUSE";

        public CReqdataIngameRefuse()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
        }

    }
}
