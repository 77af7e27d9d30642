/*
 * Request type whose Pack returns an empty SFSObject, so card_formations is not written; Unpack
 * does nothing, and card_formations stays null unless a caller assigns it.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;
using System.Collections;

namespace com.renredex.goxlib.model.rummymeld
{
	/// <summary>
	/// Used for vegas mode: see the model
	/// </summary>
	public class CReqdataIngameEnd : SerializableSFSType, IQWebGLWrapper
	{
		public static string COMMAND_NAME = "REQ_INGAME_END";
		public ArrayList card_formations;

		public CReqdataIngameEnd()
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
