/*
 * Outgoing chat request: Pack puts the text field under the key "text" in a new SFSObject, and
 * Unpack reads nothing, so the type is only ever written.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CReqdataChat : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_CHAT";
		public string text;

		public CReqdataChat()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			lData.PutUtfString("text", text);

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{

		}
	}
}
