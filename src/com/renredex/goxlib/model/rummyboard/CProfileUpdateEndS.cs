/*
 * Profile update for one seat holding money, credit, record_credit, wins, exp_level and points,
 * all filled by Unpack; Pack returns an empty SFSObject.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CProfileUpdateEndS : SerializableSFSType, IQWebGLWrapper
    {
        public int screen_index;
        public long money;
        public long credit;
        public long record_credit;
        public int wins;
        public int exp_level;
        public long points;

        public CProfileUpdateEndS()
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
            credit = p_data.GetLong("credit");
            record_credit = p_data.GetLong("record_credit");
            wins = p_data.GetInt("wins");
            exp_level = p_data.GetInt("exp_level");
            // points is a long here but an int in CPlayerS, so copying it into CPlayerS.points
            // needs an explicit narrowing cast.
            points = p_data.GetLong("points");
            screen_index = p_data.GetInt("screen_index");
        }
    }
}
