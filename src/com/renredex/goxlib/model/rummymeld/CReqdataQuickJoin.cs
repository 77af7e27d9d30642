/*
 * Outgoing request whose Pack writes family as an int under the same key; Unpack is empty, and
 * family defaults to 0.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqdataQuickJoin : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_QUICK_JOIN";
		public int family;

		public CReqdataQuickJoin()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			lData.PutInt("family", family);

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{

		}
	}
}
