/*
 * One seat's state at the table. Unpack reads the flags, scores and money, builds a nested
 * CUserProfilePublicS from the public_profile object, and converts the melds array into an
 * ArrayList holding one ArrayList per element. Pack returns an empty SFSObject.
 */
using System.Collections;
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;
using Sfs2X.Core;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CPlayerS : SerializableSFSType, IQWebGLWrapper
	{
		public bool is_me;
		public int screen_index;
		public bool is_active;
		public long money;
		public ArrayList melds;		//[[meld_index, [card_code...], ...], ...]
		public CUserProfilePublicS public_profile;
		public int points;
		public int remaining_pieces;

		public CPlayerS()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{
			is_me = p_data.GetBool("is_me");
			is_active = p_data.GetBool("is_active");
			screen_index = p_data.GetInt("screen_index");
			points = p_data.GetInt("points");
			remaining_pieces = p_data.GetInt("remaining_pieces");
			money = p_data.GetLong("money");
			
			// A fresh profile is created on every Unpack, and its own null check leaves it at
			// default values when the nested object is null.
			public_profile = new CUserProfilePublicS();
			public_profile.Unpack(p_data.GetSFSObject("public_profile"));

			melds = new ArrayList();

			// Each element is read as an int array and copied into its own ArrayList; for example
			// a melds array of two int arrays gives melds.Count == 2.
			SFSArray melds_array = ((SFSArray)p_data.GetSFSArray("melds"));
            for (int index = 0; index < melds_array.Size(); index++)
            {
				melds.Add(Util.GetArrayListFromArray(melds_array.GetIntArray(index)));
			}
		}
	}
}
