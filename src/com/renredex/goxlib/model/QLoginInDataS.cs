/*
 * Outgoing login data: Pack writes access and scheme as UTF strings under keys of the same names,
 * and Unpack reads nothing, so the object only flows toward the server.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model
{
    public class QLoginInDataS : SerializableSFSType, IQWebGLWrapper
    {
        public string access;
        public string scheme;

        public QLoginInDataS()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            data.PutUtfString("access", access);
            data.PutUtfString("scheme", scheme);

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
        }

    }
}
