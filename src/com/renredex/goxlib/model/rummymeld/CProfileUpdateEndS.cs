/*
 * Profile totals for one seat read from a non-null SFS object: Unpack reads money, credit,
 * record_credit and points as longs and wins, exp_level and screen_index as ints; Pack returns an
 * empty SFSObject.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CProfileUpdateEndS : SerializableSFSType, IQWebGLWrapper
	{
		public int screen_index;
		public long money;
		public long credit;					//Money borrowed from the cashier
		public long record_credit;			//Biggest amount of money borrowed
		public int wins;
		public int exp_level;	//Used also for shop contents
		public long points;

		public CProfileUpdateEndS()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{
			// money and credit are read with GetLong here, as in the rummymeld profile, rather
			// than with GetInt as in the rummyboard profile.
			money = p_data.GetLong("money");
			credit = p_data.GetLong("credit");
			record_credit = p_data.GetLong("record_credit");
			wins = p_data.GetInt("wins");
			exp_level = p_data.GetInt("exp_level");
			points = p_data.GetLong("points");
			screen_index = p_data.GetInt("screen_index");
		}
	}
}
