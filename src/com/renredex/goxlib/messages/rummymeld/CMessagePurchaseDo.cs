/*
 * Reads a purchase result: the money and synevo balances, plus the bought item when the server
 * sends one. Pack returns an empty SFSObject.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummymeld
{
    public class CMessagePurchaseDo : SerializableSFSType, IQWebGLWrapper
    {
        public const string COMMAND_NAME = "MSG_PURCHASE_DO";

        public long money;
        public int synevo;
        public CItemS my_item;

        public CMessagePurchaseDo()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            money = p_data.GetLong("money");
            synevo = p_data.GetInt("synevo");
            // my_item is only built when the nested object is present; otherwise it keeps its
            // previous value, which is null on a new instance.
            if(p_data.GetSFSObject("my_item") != null)
            {
                my_item = new CItemS();
                my_item.Unpack(p_data.GetSFSObject("my_item"));
            }
        }
    }
}
