/*
 * Holds a player's public profile as read from the server. Unpack copies each named key of an
 * incoming SFS object into the matching field and turns array values into ArrayLists through
 * Util.GetArrayListFromArray. Pack returns a new, empty SFSObject, so none of these fields are
 * written out. A null argument to Unpack leaves every field as it was.
 */
using System.Collections;
using Sfs2X;
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummyboard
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
		public ArrayList achievements;
		public ArrayList shop_inventory;						//[int, ...]
		public ArrayList shop_garbage;						//[int, ...]
		public ArrayList recent_achievements;
		public ArrayList recent_gifts;
		public string country;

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
			// The early return lets a caller hand in a nested profile object that is null without
			// checking it first; the fields then keep their previous or default values.
			if (p_data == null)
			{
				return;
			}

			uid = p_data.GetInt("uid");
			username = p_data.GetUtfString("username");
			avatar = p_data.GetUtfString("avatar");
			// money, credit and record_credit are read with GetInt and widened to the long fields;
			// the rummymeld profile reads the same keys with GetLong.
			money = (long) p_data.GetInt("money");
			inserted = p_data.GetUtfString("inserted");
			country = p_data.GetUtfString("country");
			credit = (long) p_data.GetInt("credit");
			record_credit = (long) p_data.GetInt("record_credit");
			games = p_data.GetInt("games");
			wins = p_data.GetInt("wins");
			exp_level = p_data.GetInt("exp_level");
			shop_icon = p_data.GetUtfString("shop_icon");
			// points, unlike money, is read directly as a long.
			points = p_data.GetLong("points");
			// achievements and both recent lists are read as string arrays, while the two shop
			// lists are read as int arrays; each result is copied into an ArrayList.
			achievements = Util.GetArrayListFromArray(p_data.GetUtfStringArray("achievements"));
			shop_inventory = Util.GetArrayListFromArray(p_data.GetIntArray("shop_inventory"));
			shop_garbage = Util.GetArrayListFromArray(p_data.GetIntArray("shop_garbage"));
			recent_achievements = Util.GetArrayListFromArray(p_data.GetUtfStringArray("recent_achievements"));
			recent_gifts = Util.GetArrayListFromArray(p_data.GetUtfStringArray("recent_gifts"));
		}
	}
}
