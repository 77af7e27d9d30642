/*
 * Only names the REQ_INGAME_TRUMP_UNDO command; it has no fields, Pack or Unpack.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataIngameTrumpUndo : SerializableSFSType
    {
        public static string COMMAND_NAME = "REQ_INGAME_TRUMP_UNDO";

        public CReqdataIngameTrumpUndo()
        {
        }
    }
}
