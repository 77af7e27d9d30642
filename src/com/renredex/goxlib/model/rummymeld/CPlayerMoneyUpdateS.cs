/*
 * Carries one seat's balance: Unpack reads screen_index as an int and money as a long from a
 * non-null SFS object, and Pack returns an empty SFSObject.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CPlayerMoneyUpdateS : SerializableSFSType, IQWebGLWrapper
	{
		public int screen_index;
		public long money;

		public CPlayerMoneyUpdateS()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{
			screen_index = p_data.GetInt("screen_index");
			money = p_data.GetLong("money");
		}
	}
}
