/*
 * Holds the end command name and a card_formations list; it has no Pack or Unpack of its own.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataIngameEnd : SerializableSFSType
    {
        public static string COMMAND_NAME = "REQ_INGAME_END";
        public ArrayList card_formations;

        public CReqdataIngameEnd()
        {
        }
    }
}
