/*
 * Leaderboard row read from an SFS object: Unpack fills spot, rating and the name, avatar and
 * country strings, and Pack returns an empty SFSObject.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CLeaderS : SerializableSFSType, IQWebGLWrapper
	{
		public int spot;
		public string uid;
		public long rating;
		public string name;
		public string avatar;
		public string country;

		public CLeaderS()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{
			spot = p_data.GetInt("spot");
			// uid is read as a UTF string here, whereas both profile types read their uid as an
			// int.
			uid = p_data.GetUtfString("uid");
			rating = p_data.GetLong("rating");
			name = p_data.GetUtfString("name");
			avatar = p_data.GetUtfString("avatar");
			country = p_data.GetUtfString("country");
		}
	}
}
