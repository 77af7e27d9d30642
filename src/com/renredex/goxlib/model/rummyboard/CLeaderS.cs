/*
 * Leaderboard entry: Unpack reads the spot, the player uid, the rating and three display strings
 * from one payload object; Pack returns an empty SFSObject.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CLeaderS : SerializableSFSType, IQWebGLWrapper
    {
        public int spot;
        /// <summary>
        /// uid is a string here, while QLoginResponseS carries uid as an int, so the two are not
        /// interchangeable without conversion.
        /// </summary>
        public string uid;
        public long rating;
        public string name;
        public string avatar;
        public string country;

        public CLeaderS()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            spot = p_data.GetInt("spot");
            uid = p_data.GetUtfString("uid");
            rating = p_data.GetLong("rating");
            name = p_data.GetUtfString("name");
            avatar = p_data.GetUtfString("avatar");
            country = p_data.GetUtfString("country");          
        }
    }
}
