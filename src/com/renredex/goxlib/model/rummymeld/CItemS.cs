using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	/// <summary>
	/// Shop item read from the server. Pack sends no fields back.
	/// </summary>
	public class CItemS : SerializableSFSType, IQWebGLWrapper
	{
		public int id;
		public string icon_small;
		public string icon_big;
		public int permanent;	//If/How this should be added to the profile, if used payment-wise instead of consumption
		public int synevo;			//Price
		public int cash;		//Price
		public int category;

		public CItemS()
		{

		}

		public SFSObject Pack ()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		/// <summary>
		/// There is no null check, so p_data must not be null. synevo and cash are two separate int
		/// prices.
		/// </summary>
		public void Unpack (ISFSObject p_data)
		{
			id = p_data.GetInt("id");
			permanent = p_data.GetInt("permanent");
			synevo = p_data.GetInt("synevo");
			cash = p_data.GetInt("cash");
			category = p_data.GetInt("category");
			icon_small = p_data.GetUtfString("icon_small");
			icon_big = p_data.GetUtfString("icon_big");
		}
	}
}
