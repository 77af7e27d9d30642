/*
 * Reads a purchase preview: a source index, a list of target indexes and the item, all filled by
 * Unpack; Pack returns an empty SFSObject.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummymeld
{
    public class CMessagePurchaseSee : SerializableSFSType, IQWebGLWrapper
    {
        public const string COMMAND_NAME = "MSG_PURCHASE_SEE";

        public int source_index;
        public ArrayList target_indexes;
        public CItemS item;

        public CMessagePurchaseSee()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            source_index = p_data.GetInt("source_index");
            target_indexes = Util.GetArrayListFromArray( p_data.GetIntArray("target_indexes"));
            // Unlike CMessagePurchaseDo, item is created and unpacked without a null check, so a
            // new CItemS replaces any earlier item on every call.
            item = new CItemS();
            item.Unpack(p_data.GetSFSObject("item"));
        }
    }
}
