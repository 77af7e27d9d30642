/*
 * Turns the session-start payload into client state in one Unpack pass: version and flags, the
 * daily bonus amount, private and public profiles, room list settings, the shop, the collection
 * and four leaderboards. Scalars are copied directly, the two profiles and each list element are
 * handed to their own type's Unpack, and the stake integers become an ArrayList through Util.
 * Every list field is replaced by a new ArrayList on each call, so calling Unpack again discards
 * earlier contents rather than appending. Pack returns an empty SFSObject, so the class is only
 * read.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummymeld
{
    public class CMessageSessionStart : SerializableSFSType, IQWebGLWrapper
    {
        public const string COMMAND_NAME = "MSG_SESSION";

        public string version;
        public bool flag_new_user;
        public long daily_bonus_value;
        public bool flag_daily_bonus;
        public CUserProfilePrivateS profile_private;
        public CUserProfilePublicS profile_public;
        public int roomlist_tax_multiplier;
        public int roomlist_families;
        public ArrayList roomlist_stakes;
        public ArrayList game_shop;
        public ArrayList game_collection;
        public ArrayList leaderboards_general;
        public ArrayList leaderboards_monthly;
        public ArrayList leaderboards_monthly_me;
        public ArrayList leaderboards_general_me;

        public CMessageSessionStart()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            version = p_data.GetUtfString("version");
            flag_new_user = p_data.GetBool("flag_new_user");
            daily_bonus_value = p_data.GetLong("daily_bonus_value");
            flag_daily_bonus = p_data.GetBool("flag_daily_bonus");
            // The profiles are new instances on every call and are filled from their nested
            // objects by their own Unpack methods.
            profile_private = new CUserProfilePrivateS();
            profile_private.Unpack(p_data.GetSFSObject("profile_private"));
            profile_public = new CUserProfilePublicS();
            profile_public.Unpack(p_data.GetSFSObject("profile_public"));
            roomlist_tax_multiplier = p_data.GetInt("roomlist_tax_multiplier");
            roomlist_families = p_data.GetInt("roomlist_families");
            roomlist_stakes = Util.GetArrayListFromArray( p_data.GetIntArray("roomlist_stakes"));
            // Each loop below enumerates its SFSArray directly, so the payload must hold all six
            // arrays; an empty array just leaves an empty list. Example: a game_shop array of
            // three objects yields three CItemS entries in the same order.
            game_shop = new ArrayList();
            foreach(ISFSObject s in p_data.GetSFSArray("game_shop") )
            {
                CItemS item = new CItemS();
                item.Unpack(s);
                game_shop.Add(item);
            }
            game_collection = new ArrayList();
            foreach (ISFSObject s in p_data.GetSFSArray("game_collection"))
            {
                CCollectibleS item = new CCollectibleS();
                item.Unpack(s);
                game_collection.Add(item);
            }
            leaderboards_general = new ArrayList();
            foreach (ISFSObject s in p_data.GetSFSArray("leaderboards_general"))
            {
                CLeaderS item = new CLeaderS();
                item.Unpack(s);
                leaderboards_general.Add(item);
            }
            leaderboards_monthly = new ArrayList();
            foreach (ISFSObject s in p_data.GetSFSArray("leaderboards_monthly"))
            {
                CLeaderS item = new CLeaderS();
                item.Unpack(s);
                leaderboards_monthly.Add(item);
            }
            // The _me lists use CLeaderS like the general and monthly boards, so each holds zero
            // or more entries, not a single record.
            leaderboards_monthly_me = new ArrayList();
            foreach (ISFSObject s in p_data.GetSFSArray("leaderboards_monthly_me"))
            {
                CLeaderS item = new CLeaderS();
                item.Unpack(s);
                leaderboards_monthly_me.Add(item);
            }
            leaderboards_general_me = new ArrayList();
            foreach (ISFSObject s in p_data.GetSFSArray("leaderboards_general_me"))
            {
                CLeaderS item = new CLeaderS();
                item.Unpack(s);
                leaderboards_general_me.Add(item);
            }
        }
    }
}
