/*
 * Unpack copies five ints and two icon strings, each under a key equal to its field name, into the
 * public fields; Pack returns an empty SFSObject.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    /// <summary>
    /// Shop item with its prices in synevo and cash and its display icons. It is only unpacked.
    /// </summary>
    public class CItemS : SerializableSFSType, IQWebGLWrapper
    {
        public int id;
        public string icon_small;
        public string icon_big;
        public int permanent;
        public int synevo;
        public int cash;
        public int category;

        public CItemS()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        /// <summary>
        /// Every call overwrites all seven fields, so an instance can be reused for another item.
        /// </summary>
        public void Unpack(ISFSObject p_data)
        {
            // Each key is looked up by name, so the order of these reads does not depend on the
            // order of keys in the payload.
            id = p_data.GetInt("id");
            permanent = p_data.GetInt("permanent");
            synevo = p_data.GetInt("synevo");
            cash = p_data.GetInt("cash");
            category = p_data.GetInt("category");
            icon_small = p_data.GetUtfString("icon_small");
            icon_big = p_data.GetUtfString("icon_big");
        }
    }
}
