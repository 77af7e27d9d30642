/*
 * Incoming record of a name and an int money amount: Unpack reads both from an SFS object without
 * a null check, and Pack returns an empty SFSObject.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CShareS : SerializableSFSType, IQWebGLWrapper
	{
		public string name;
		public int money = 0;

		public CShareS()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{
			name = p_data.GetUtfString("name");
			money = p_data.GetInt("money");
		}
	}
}
