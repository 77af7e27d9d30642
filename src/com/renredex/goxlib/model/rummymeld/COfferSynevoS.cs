/*
 * Field container for an offer of synevo plus a bonus, with per-platform product ids and price
 * strings; it has no members beyond its fields and constructor.
 */
using com.renredex.goxlib.model.api;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummymeld
{
	public class COfferSynevoS : SerializableSFSType
	{
		public int offer_id = 0;
		public long synevo = 0;
		public long bonus = 0;
		public int extra_flag = 0;
		public string price_usd;
		public string id_ios;
		public string price_ios_usd;
		public string id_android;
		public string price_android_usd;

		public COfferSynevoS()
		{

		}
	}
}
