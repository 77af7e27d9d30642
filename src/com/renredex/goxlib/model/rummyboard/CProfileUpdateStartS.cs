/*
 * Profile update for one seat with money, credit and a games count, read by Unpack; Pack returns
 * an empty SFSObject.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CProfileUpdateStartS : SerializableSFSType, IQWebGLWrapper
    {
        /// <summary>
        /// Uses the same screen_index, money and credit keys as CProfileUpdateEndS, plus games,
        /// which that type lacks.
        /// </summary>
        public int screen_index;
        public long money;
        public long credit;
        public int games;

        public CProfileUpdateStartS()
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
            credit = p_data.GetLong("credit");
            games = p_data.GetInt("games");
        }
    }
}
