/*
 * Holds a player's public profile as read from the server. Unpack copies each named key of an
 * incoming SFS object into the matching field and turns array values into ArrayLists through
 * Util.GetArrayListFromArray. Pack returns an empty SFSObject, so this type is only read. A null
 * argument leaves every field unchanged.
 */
using System.Collections;
using Sfs2X;
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CUserProfilePublicS : SerializableSFSType, IQWebGLWrapper
	{
		public int uid;
		public string username;
		public string avatar;
		public long money;
		public string inserted;
		public long credit;					//Money borrowed from the cashier
		public long record_credit;			//Biggest amount of money borrowed
		public int games;
		public int wins;
		public int exp_level;	//Used also for shop contents
		public string shop_icon;
		public long points;
		public string country;
		public ArrayList achievements;
		public ArrayList shop_inventory;						//[int, ...]
		public ArrayList shop_garbage;						//[int, ...]
		public ArrayList recent_achievements;
		public ArrayList recent_gifts;

		public CUserProfilePublicS()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();
            
			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{
			// CPlayerS hands its nested public_profile object straight to this method, so this
			// return is what keeps a null nested object from being dereferenced.
			if (p_data == null)
			{
				return;
			}

			uid = p_data.GetInt("uid");
			username = p_data.GetUtfString("username");
			avatar = p_data.GetUtfString("avatar");
			// money, credit and record_credit are read with GetLong here, while the rummyboard
			// profile reads the same keys with GetInt and widens them.
			money = p_data.GetLong("money");
			inserted = p_data.GetUtfString("inserted");
			credit = p_data.GetLong("credit");
			record_credit = p_data.GetLong("record_credit");
			games = p_data.GetInt("games");
			wins = p_data.GetInt("wins");
			exp_level = p_data.GetInt("exp_level");
			shop_icon = p_data.GetUtfString("shop_icon");
			points = p_data.GetLong("points");
			country = p_data.GetUtfString("country");
			// achievements and both recent lists are read as string arrays and the two shop lists
			// as int arrays, each copied into an ArrayList.
			achievements = Util.GetArrayListFromArray(p_data.GetUtfStringArray("achievements"));
			shop_inventory = Util.GetArrayListFromArray(p_data.GetIntArray("shop_inventory"));
			shop_garbage = Util.GetArrayListFromArray(p_data.GetIntArray("shop_garbage"));
			recent_achievements = Util.GetArrayListFromArray(p_data.GetUtfStringArray("recent_achievements"));
			recent_gifts = Util.GetArrayListFromArray(p_data.GetUtfStringArray("recent_gifts"));
		}
	}
}
