/*
 * Holds the cards and doubles lists read from int arrays in an SFS object, each converted to an
 * ArrayList; Pack returns an empty SFSObject and Unpack needs a non-null argument.
 */
using System.Collections;
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CPlayerReconnectDataS : SerializableSFSType, IQWebGLWrapper
	{
		public ArrayList cards;		//[card_code, ...]
		public ArrayList doubles;		//[items, ...]		//Used only for reconnect, otherwise, use extension message

		public CPlayerReconnectDataS()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{
			// Each list starts empty, so a missing array leaves an empty ArrayList instead of
			// null; GetIntArray is called once for the check and again for the copy.
			cards = new ArrayList();
			if (p_data.GetIntArray("cards") != null)
            {
				cards = Util.GetArrayListFromArray(p_data.GetIntArray("cards"));
			}
			doubles = new ArrayList();
			if(p_data.GetIntArray("doubles") != null)
            {
				doubles = Util.GetArrayListFromArray(p_data.GetIntArray("doubles"));
			}
		}
	}
}
