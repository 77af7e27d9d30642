/*
 * Request type with no data fields, whose only content is the static command name REQ_SERVER_DATA.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataServerData : SerializableSFSType
    {
        public static string COMMAND_NAME = "REQ_SERVER_DATA";
        
        public CReqdataServerData()
        {

        }
    }
}
