/*
 * Request with no data fields and no Pack or Unpack methods, only a static command name.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataRoomExit : SerializableSFSType
    {
        public static string COMMAND_NAME = "REQ_ROOM_EXIT";
        
        public CReqdataRoomExit()
        {

        }
    }
}
