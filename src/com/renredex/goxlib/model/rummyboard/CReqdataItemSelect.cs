/*
 * Names the REQ_ITEM_SELECT command and holds one item_index; it defines no Pack or Unpack.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataItemSelect : SerializableSFSType
    {
        public static string COMMAND_NAME = "REQ_ITEM_SELECT";
        public int item_index;

        public CReqdataItemSelect()
        {
        }

    }
}
