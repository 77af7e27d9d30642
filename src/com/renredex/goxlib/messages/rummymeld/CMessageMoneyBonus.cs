/*
 * Carries a money bonus and the resulting total from the server; only Unpack fills fields, and
 * Pack returns an empty SFSObject.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummymeld
{
    public class CMessageMoneyBonus : SerializableSFSType, IQWebGLWrapper
    {
        public const string COMMAND_NAME = "MSG_MONEY_BONUS";

        public long money_bonus;
        public long money_total;

        public CMessageMoneyBonus()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            // Both values are read with GetInt and widened to long, so the payload stores them as
            // ints.
            money_bonus = p_data.GetInt("money_bonus");
            money_total = p_data.GetInt("money_total");
        }
    }
}
