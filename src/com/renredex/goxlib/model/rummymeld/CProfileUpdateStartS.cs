using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	/// <summary>
	/// Seat values at game start. Money and credit are read as long.
	/// </summary>
	public class CProfileUpdateStartS : SerializableSFSType, IQWebGLWrapper
	{
		public int screen_index;
		public long money;
		public long credit;					//Money borrowed from the cashier
		public int games;					//Total games played before the start of this one

		public CProfileUpdateStartS()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		/// <summary>
		/// There is no null check, so p_data must not be null.
		/// </summary>
		public void Unpack(ISFSObject p_data)
		{
			screen_index = p_data.GetInt("screen_index");
			money = p_data.GetLong("money");
			credit = p_data.GetLong("credit");
			games = p_data.GetInt("games");
		}
	}
}
