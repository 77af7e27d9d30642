/*
 * Reads a seat switch update: screen index, money and an active flag, all filled by Unpack; Pack
 * returns an empty SFSObject.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummymeld
{
    public class CMessageSwitchSpect : SerializableSFSType, IQWebGLWrapper
    {
        public const string COMMAND_NAME = "MSG_SWITCH_SPECT";
        
        public int screen_index;
        public long money;
        public bool is_active;

        public CMessageSwitchSpect()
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
            // money is read with GetLong, so unlike screen_index it keeps the payload's full
            // 64-bit value.
            money = p_data.GetLong("money");
            is_active = p_data.GetBool("is_active");
        }
    }
}
