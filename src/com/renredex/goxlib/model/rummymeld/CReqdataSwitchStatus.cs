using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	/// <summary>
	/// Used after the game ends, to remove spectating status and/or sitter status
	/// </summary>
	public class CReqdataSwitchStatus : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_SWITCH_STATUS";
		public int screen_index;

		public CReqdataSwitchStatus()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			// Pack and Unpack use the same key, so one seat index can round-trip through this
			// type.
			lData.PutInt("screen_index", screen_index);

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{
			screen_index = p_data.GetInt("screen_index");
		}
	}
}
