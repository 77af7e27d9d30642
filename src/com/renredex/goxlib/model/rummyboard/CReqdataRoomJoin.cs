/*
 * Request carrying one room_id integer, packed under the key room_id for REQ_ROOM_JOIN.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataRoomJoin : SerializableSFSType, IQWebGLWrapper
    {
        public static string COMMAND_NAME = "REQ_ROOM_JOIN";
        
        public int room_id;

        public CReqdataRoomJoin()
        {
            
        }

        /// <summary>
        /// Each call returns a new SFSObject, and PutInt stores the int value, so later changes to
        /// room_id do not alter an object that was already packed.
        /// </summary>
        public SFSObject Pack()
        {
            SFSObject t_obj = new SFSObject();
            
            t_obj.PutInt("room_id", room_id);
            
            return t_obj;
        }

        public void Unpack(ISFSObject p_data)
        {

        }
    }
}
