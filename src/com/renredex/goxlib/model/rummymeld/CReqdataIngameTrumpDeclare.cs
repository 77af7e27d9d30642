/*
 * Outgoing request whose Pack writes token as a long; COMMAND_NAME is a const here, unlike the
 * static string fields on the other request types.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqdataIngameTrumpDeclare : SerializableSFSType, IQWebGLWrapper
	{
		public const string COMMAND_NAME = "REQ_INGAME_TRUMP_DECLARE";
		public long token;

		public CReqdataIngameTrumpDeclare()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			lData.PutLong("token", token);

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{

		}
	}
}
