/*
 * Incoming data of four integers: a card, a player index, a meld index and a meld direction, all
 * read by Unpack; Pack returns null.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CStealS : SerializableSFSType, IQWebGLWrapper
    {
        public int card;
        public int player_index;
        public int meld_index;
        public int meld_direction;

        public CStealS()
        {

        }

        public SFSObject Pack()
        {
            return null;
        }

        /// <summary>
        /// Copies the four integer keys straight into the fields with no range check, so values
        /// such as meld_direction arrive exactly as they were sent.
        /// </summary>
        public void Unpack(ISFSObject p_data)
        {
            card = p_data.GetInt("card");
            player_index = p_data.GetInt("player_index");
            meld_index = p_data.GetInt("meld_index");
            meld_direction = p_data.GetInt("meld_direction");
        }
    }
}
