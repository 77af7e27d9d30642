/*
 * Request that sends a single integer, family, to the server under the command name
 * REQ_QUICK_JOIN.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataQuickJoin : SerializableSFSType, IQWebGLWrapper
    {
        public static string COMMAND_NAME = "REQ_QUICK_JOIN";

        public int family;

        public CReqdataQuickJoin()
        {
            
        }

        /// <summary>
        /// Builds a new SFSObject on each call holding only the family key; Unpack leaves every
        /// field unchanged.
        /// </summary>
        public SFSObject Pack()
        {
            SFSObject t_obj = new SFSObject();

            t_obj.PutInt("family", family);
            
            return t_obj;
        }

        public void Unpack(ISFSObject p_data)
        {

        }
    }
}
