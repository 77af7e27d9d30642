/*
 * Only names the REQ_INGAME_TRUMP_GET command; it has no fields, Pack or Unpack.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataIngameTrumpGet : SerializableSFSType
    {
        public static string COMMAND_NAME = "REQ_INGAME_TRUMP_GET";

        public CReqdataIngameTrumpGet()
        {
        }
    }
}
