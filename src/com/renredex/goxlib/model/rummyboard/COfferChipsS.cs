/*
 * Chip offer with amounts as longs, prices as strings and separate ids and prices for iOS and
 * Android; it defines no Pack or Unpack.
 */
using Sfs2X.Protocol.Serialization;
using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.rummyboard
{
    public class COfferChipsS : SerializableSFSType
    {
        public int offer_id;
        public long chips;
        public long bonus;
        public int extra_flag;
        public string price_usd;
        public string id_ios;
        public string price_ios_usd;
        public string id_android;
        public string price_android_usd;

        public COfferChipsS()
        {
        }

    }
}
