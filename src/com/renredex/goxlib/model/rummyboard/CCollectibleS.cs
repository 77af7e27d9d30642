/*
 * Collectible entry read from a payload: an id and two icon strings, copied by Unpack under the
 * same key names; Pack returns an empty SFSObject.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CCollectibleS : SerializableSFSType, IQWebGLWrapper
    {
        public int id;
        public string icon_small;
        public string icon_big;

        public CCollectibleS()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            // A fresh instance keeps id at zero and both icons null until Unpack runs.
            id = p_data.GetInt("id");
            icon_small = p_data.GetUtfString("icon_small");
            icon_big = p_data.GetUtfString("icon_big");
        }
    }
}
