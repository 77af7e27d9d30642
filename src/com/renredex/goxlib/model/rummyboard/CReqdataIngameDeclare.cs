/*
 * Declare request carrying one card code: Pack writes card_code as an int under the same key, and
 * Unpack reads nothing.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataIngameDeclare : SerializableSFSType, IQWebGLWrapper
    {
        public static string COMMAND_NAME = "REQ_INGAME_DECLARE";

        /// <summary>
        /// card_code defaults to zero, which is sent as is if the caller never sets it.
        /// </summary>
        public int card_code;

        public CReqdataIngameDeclare()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();
            data.PutInt("card_code", card_code);
            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
        }

    }
}
