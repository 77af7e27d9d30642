using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    /// <summary>
    /// Purchase request for item_id. uids is an untyped ArrayList, so the types of its elements are
    /// not checked; Pack writes item_id, not the list.
    /// </summary>
    public class CReqdataPurchase : SerializableSFSType, IQWebGLWrapper
    {
        public static string COMMAND_NAME = "REQ_PURCHASE";

        public int item_id;
        public ArrayList uids;

        public CReqdataPurchase()
        {

        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();
            data.PutInt("item_id", item_id);
            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            
        }
    }
}
