/*
 * Holds a room_id for REQ_ROOM_SPECTATE but defines no Pack or Unpack, so no code in this class
 * writes that field into a payload.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataRoomSpectate : SerializableSFSType
    {
        public static string COMMAND_NAME = "REQ_ROOM_SPECTATE";
        
        public int room_id;
        
        public CReqdataRoomSpectate()
        {
        }
    }
}
