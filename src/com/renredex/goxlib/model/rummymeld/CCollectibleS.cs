/*
 * Collectible record of an id and two icon names, filled by Unpack from an SFS object that must
 * not be null, since it is used without a check; Pack returns an empty SFSObject.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CCollectibleS : SerializableSFSType, IQWebGLWrapper
	{
		public int id = 0;
		public string icon_small;
		public string icon_big;

		public CCollectibleS()
		{

		}

		public SFSObject Pack ()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		public void Unpack (ISFSObject p_data)
		{
			id = p_data.GetInt("id");
			icon_small = p_data.GetUtfString("icon_small");
			icon_big = p_data.GetUtfString("icon_big");
		}
	}
}
