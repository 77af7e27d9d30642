/*
 * Player seat state from the server: flags, seat index, points and money, a public profile
 * unpacked by its own type, and melds as a list of card lists. Pack returns an empty SFSObject.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CPlayerS : SerializableSFSType, IQWebGLWrapper
    {

        public bool is_me;
        public int screen_index;
        public bool is_active;
        public long money;
        public ArrayList melds;
        public CUserProfilePublicS public_profile;
        public int points;

        public CPlayerS()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            is_me = p_data.GetBool("is_me");
            is_active = p_data.GetBool("is_active");
            screen_index = p_data.GetInt("screen_index");
            points = p_data.GetInt("points");
            money = p_data.GetLong("money");
            public_profile = new CUserProfilePublicS();
            public_profile.Unpack(p_data.GetSFSObject("public_profile"));
            melds = new ArrayList();
            // melds arrives as an SFSArray whose elements are int arrays; each becomes its own
            // ArrayList. Example: melds [1,2,3] and [4,5] give melds.Count 2 with inner counts 3
            // and 2.
            SFSArray arr = (SFSArray) p_data.GetSFSArray("melds");
            for (int i = 0; i < arr.Size(); i++)
            {
                melds.Add(Util.GetArrayListFromArray(arr.GetIntArray(i)));
            }
        }
    }
}
