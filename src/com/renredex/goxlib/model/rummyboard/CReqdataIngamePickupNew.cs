/*
 * Pickup request with no payload fields: Pack returns an empty SFSObject and Unpack does nothing,
 * so only the command name REQ_INGAME_PICKUP_NEW sets it apart from CReqdataIngamePickupOld.
 */
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataIngamePickupNew : SerializableSFSType, IQWebGLWrapper
    {
        public static string COMMAND_NAME = "REQ_INGAME_PICKUP_NEW";

        public CReqdataIngamePickupNew()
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
