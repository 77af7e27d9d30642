/*
 * Money update for one seat: Unpack reads screen_index and a 64-bit money value; Pack returns an
 * empty SFSObject.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CPlayerMoneyUpdateS : SerializableSFSType, IQWebGLWrapper
    {
        /// <summary>
        /// Uses the same screen_index key as CPlayerS and the profile update types.
        /// </summary>
        public int screen_index;
        public long money;

        public CPlayerMoneyUpdateS()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();
            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            screen_index = p_data.GetInt("screen_index");
            money = p_data.GetLong("money");
        }
    }
}
