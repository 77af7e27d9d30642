using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CUserProfilePrivateS : SerializableSFSType, IQWebGLWrapper
    {
        public int synevo;
        public bool banned;
        public string email;
        public long exp_current;
        public long exp_needed;

        public CUserProfilePrivateS()
        {

        }

        public SFSObject Pack()
        {
            SFSObject t_obj = new SFSObject();
            return t_obj;
        }

        /// <summary>
        /// Experience values are read with GetLong and synevo with GetInt. Each getter has to match
        /// how its key is stored in the payload.
        /// </summary>
        public void Unpack(ISFSObject p_data)
        {
            synevo = p_data.GetInt("synevo");
            banned = p_data.GetBool("banned");
            email = p_data.GetUtfString("email");
            exp_current = p_data.GetLong("exp_current");
            exp_needed = p_data.GetLong("exp_needed");
        }
    }
}
