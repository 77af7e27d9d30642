using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqdataItemSelect : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_ITEM_SELECT";
		/// <summary>
		/// item_index is not written by Pack. Only the command name is sent.
		/// </summary>
		public int item_index;

		public CReqdataItemSelect()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{

		}
	}
}
