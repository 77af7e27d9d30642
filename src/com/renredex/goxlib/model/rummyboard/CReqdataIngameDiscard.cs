using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    /// <summary>
    /// Discard request for the card given in card_code, with the turn's pick-ups, melds and steals.
    /// </summary>
    public class CReqdataIngameDiscard : SerializableSFSType, IQWebGLWrapper
    {
        public static string COMMAND_NAME = "REQ_INGAME_DISCARD";

        public int card_code;
        public ArrayList pickups = null;
        public ArrayList melds = null;
        public ArrayList stolen = null;

        public CReqdataIngameDiscard()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();
            data.PutInt("card_code", card_code);
            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            
        }

    }
}
