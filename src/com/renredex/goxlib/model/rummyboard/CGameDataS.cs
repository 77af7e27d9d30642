/*
 * Holds the table's game state as sent by the server. Unpack copies nine ints, a bool and the pot
 * as a long, then turns the winners and discard int arrays into ArrayLists through Util; Pack
 * returns an empty SFSObject. Dump reads the same fields back into a debug text block, so a field
 * added to Unpack also needs a line in Dump to show up there.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CGameDataS : SerializableSFSType, IQWebGLWrapper
    {
        public int game_state;
        public int seconds;
        public int turn;
        public bool card_taken;
        /// <summary>
        /// pot is the only 64-bit number here; every other numeric field is an int.
        /// </summary>
        public long pot;
        public int trump;
        public int doubles_small;
        public int doubles_large;
        public ArrayList winners;
        public int current_card;
        public ArrayList discard;
        public int meld_trigger;
        public int closing_card;

        public CGameDataS()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            game_state = p_data.GetInt("game_state");
            seconds = p_data.GetInt("seconds");
            turn = p_data.GetInt("turn");
            trump = p_data.GetInt("trump");
            doubles_small = p_data.GetInt("doubles_small");
            doubles_large = p_data.GetInt("doubles_large");
            current_card = p_data.GetInt("current_card");
            meld_trigger = p_data.GetInt("meld_trigger");
            closing_card = p_data.GetInt("closing_card");
            card_taken = p_data.GetBool("card_taken");
            pot = p_data.GetLong("pot");          
            // winners and discard are replaced on every call, not merged, so their lists reflect
            // only the latest payload.
            winners = Util.GetArrayListFromArray( p_data.GetIntArray("winners"));
            discard = Util.GetArrayListFromArray( p_data.GetIntArray("discard"));
        }

        /// <summary>
        /// Builds a debug text block, one "name: value" pair per line. Winners and discard are checked
        /// for null before Count is read.
        /// </summary>
        public string Dump()
        {
            // The "gd: " prefix sits on the same line as the first pair, so the block starts with
            // "gd: game_state: ..." and each pair ends in a newline.
            string str = "gd: ";
            str += "game_state: " + game_state + "\n";
            str += "seconds: " + seconds + "\n";
            str += "turn: " + turn + "\n";
            str += "card_taken: " + card_taken + "\n";
            str += "pot: " + pot + "\n";
            str += "trump: " + trump + "\n";
            str += "doubles_small: " + doubles_small + "\n";
            str += "doubles_large: " + doubles_large + "\n";
            // Example: with winners holding two entries, this appends "winners.count: 2" and a
            // newline.
            str += (winners != null ? "winners.count: " + winners.Count : "winners array is null") + "\n";
            str += "current_card: " + current_card + "\n";
            if (discard != null)
            {
                str += "discard.count: " + discard.Count + "\n";
            }
            else
            {
                str += "discard array is null\n";
            }
            str += "meld_trigger: " + meld_trigger + "\n";
            str += "closing_card: " + closing_card + "\n";

            return str;
        }
    }
}
