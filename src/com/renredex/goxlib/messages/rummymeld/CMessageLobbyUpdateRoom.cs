/*
 * Reads a lobby room update from a server payload: Unpack copies four integer keys into the public
 * fields, and Pack sends nothing, returning an empty SFSObject.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummymeld
{
    public class CMessageLobbyUpdateRoom : SerializableSFSType, IQWebGLWrapper
    {
        public const string COMMAND_NAME = "MSG_LBY_UPD_ROOM";

        public int id;
        public int players;
        public int family;
        public int family_total;

        public CMessageLobbyUpdateRoom()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            // Each value is looked up by its own key name, so the payload must carry exactly these
            // four keys as ints.
            id = p_data.GetInt("id");
            players = p_data.GetInt("players");
            family = p_data.GetInt("family");
            family_total = p_data.GetInt("family_total");
        }
    }
}
