/*
 * Holds a server_id for REQ_SERVER_CHANGE; the class has no Pack or Unpack method that copies it
 * into a payload.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataServerChange : SerializableSFSType
    {
        public static string COMMAND_NAME = "REQ_SERVER_CHANGE";
        
        public int server_id;
        
        public CReqdataServerChange()
        {
        }
    }
}
