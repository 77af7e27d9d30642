/*
 * Outgoing request whose Pack writes item_index as an int under the same key; Unpack does nothing,
 * and item_index is 0 until set.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqdataItemSelect : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_ITEM_SELECT";
		public int item_index;

		public CReqdataItemSelect()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			lData.PutInt("item_index", item_index);

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{

		}
	}
}
