/*
 * Holds a screen_index integer for REQ_SWITCH_STATUS, with no packing or unpacking methods of its
 * own.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataSwitchStatus : SerializableSFSType
    {
        public static string COMMAND_NAME = "REQ_SWITCH_STATUS";
        
        public int screen_index;
        
        public CReqdataSwitchStatus()
        {
        }
    }
}
