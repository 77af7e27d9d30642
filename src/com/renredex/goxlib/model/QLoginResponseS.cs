/*
 * Login reply with a success flag and a uid; Pack and Unpack use the same two keys, so a packed
 * object unpacks back to equal fields.
 */
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model
{
    public class QLoginResponseS : SerializableSFSType, IQWebGLWrapper
    {
        public bool success;
        public int uid;

        public QLoginResponseS()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();
            data.PutBool("success", success);
            data.PutInt("uid", uid);
            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            // The cast requires p_data to be an SFSObject; any other ISFSObject throws
            // InvalidCastException.
            success = ((SFSObject)p_data).GetBool("success");
            uid = ((SFSObject)p_data).GetInt("uid");
        }
    }
}
