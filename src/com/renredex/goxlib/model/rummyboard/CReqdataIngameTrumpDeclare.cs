/*
 * Trump declare request: Pack writes token as a long under the key "token", and Unpack reads
 * nothing.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataIngameTrumpDeclare : SerializableSFSType, IQWebGLWrapper
    {
        public const string COMMAND_NAME = "REQ_INGAME_TRUMP_DECLARE";

        /// <summary>
        /// token is 64-bit and packed with PutLong, so its full range reaches the payload.
        /// </summary>
        public long token;

        public CReqdataIngameTrumpDeclare()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();
            data.PutLong("token", token);
            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
        }

    }
}
