using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummyboard
{
    /// <summary>
    /// Synevo offer with the same layout as COfferChipsS. It has no Pack or Unpack.
    /// </summary>
    public class COfferSynevoS : SerializableSFSType
    {
        public int offer_id;
        public long synevo;
        public long bonus;
        public int extra_flag;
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
