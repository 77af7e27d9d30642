/*
 * Incoming data object holding a name and a money amount, which Unpack fills from keys of the same
 * names; Pack returns null.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CShareS : SerializableSFSType, IQWebGLWrapper
    {
        public string name;
        public int money;

        public CShareS()
        {

        }

        public SFSObject Pack()
        {
            return null;
        }

        /// <summary>
        /// Reads name as a UTF string and money as an int, and each getter has to match how its key
        /// is stored in the payload.
        /// </summary>
        public void Unpack(ISFSObject p_data)
        {
            name = p_data.GetUtfString("name");
            money = p_data.GetInt("money");
        }
    }
}
