using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class CUserProfilePrivateS : SerializableSFSType, IQWebGLWrapper
	{
		/// <summary>
		/// synevo is read as int, while both experience values are read as long.
		/// </summary>
		public int synevo;
		public bool banned;
		public string email;
		public long exp_current;					//Experience points
		public long exp_needed;					//Experience points needed to reach the next level

		public CUserProfilePrivateS()
		{

		}

		public SFSObject Pack()
		{
			SFSObject lData = new SFSObject();

			return lData;
		}

		public void Unpack(ISFSObject p_data)
		{
			// A null object leaves every field unchanged, so a profile without private data keeps
			// its defaults.
			if (p_data == null)
			{
				return;
			}

			synevo = p_data.GetInt("synevo");
			banned = p_data.GetBool("banned");
			email = p_data.GetUtfString("email");
			exp_current = p_data.GetLong("exp_current");
			exp_needed = p_data.GetLong("exp_needed");
		}
	}
}
