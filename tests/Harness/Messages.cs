/*
 * Builds the server messages that the tests push into the game: a session start, a table join and
 * a lobby display, with the profiles, leaders and players inside them. Each message is filled with
 * fixed sample values, and only a few parameters can change. Messages that hold players or leaders
 * build them with the smaller helpers here, so one profile shape is used throughout.
 */
using System.Collections;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model.rummyboard;

namespace Tests {
    /// <summary>Server messages as the game server would send them.</summary>
    static class Messages {
        /// <summary>
        /// Every collection is an empty ArrayList and avatar and shop_icon are empty strings, so no
        /// field the game reads is null. games, wins, exp_level and country are the same for every
        /// profile.
        /// </summary>
        public static CUserProfilePublicS Profile(int uid, string name, long money) {
            return new CUserProfilePublicS {
                uid = uid, username = name, avatar = "", money = money, shop_icon = "", country = "RO",
                games = 12, wins = 5, exp_level = 3, achievements = new ArrayList(), shop_inventory = new ArrayList(),
                shop_garbage = new ArrayList(), recent_achievements = new ArrayList(), recent_gifts = new ArrayList()
            };
        }

        /// <summary>The session start of a signed-in user (uid 1001) or a guest (negative uid).</summary>
        public static CMessageSessionStart Session(int uid = 1001, long money = 10000, int synevo = 50) {
            // Only the profile follows the uid argument: the name is picked by its sign, and the
            // four leaderboard lists are fixed. The two "me" lists hold uid 1001 even when a
            // guest's uid is passed. roomlist_stakes has six entries, and roomlist_families is
            // also 6.
            return new CMessageSessionStart {
                version = "1.0",
                profile_public = Profile(uid, uid < 0 ? "Guest" : "Alice", money),
                profile_private = new CUserProfilePrivateS { synevo = synevo, email = "alice@mail.example", exp_current = 40, exp_needed = 100 },
                roomlist_tax_multiplier = 10,
                roomlist_families = 6,
                roomlist_stakes = new ArrayList { 10, 50, 100, 500, 1000, 5000 },
                game_shop = new ArrayList {
                    new CItemS { id = 1, category = 0, cash = 500, synevo = 0, icon_small = "", icon_big = "", permanent = 0 },
                    new CItemS { id = 2, category = 1, cash = 0, synevo = 5, icon_small = "", icon_big = "", permanent = 1 }
                },
                game_collection = new ArrayList(),
                leaderboards_general = new ArrayList { Leader(1, 2001, "Bob", 9000), Leader(2, 1001, "Alice", 8000) },
                leaderboards_monthly = new ArrayList { Leader(1, 2002, "Carol", 700) },
                leaderboards_general_me = new ArrayList { Leader(2, 1001, "Alice", 8000) },
                leaderboards_monthly_me = new ArrayList { Leader(5, 1001, "Alice", 300) }
            };
        }

        /// <summary>
        /// The uid is stored as a string here (2001 becomes "2001"), while players and profiles
        /// keep it as an int.
        /// </summary>
        public static CLeaderS Leader(int spot, int uid, string name, long rating) {
            return new CLeaderS { spot = spot, uid = uid.ToString(), name = name, rating = rating, avatar = "", country = "RO" };
        }

        /// <summary>A seat's player; the client is Alice (uid 1001).</summary>
        public static CPlayerS Player(int seat, bool isMe, int uid, string name, long money = 10000) {
            // The same money value goes to both the seat and its profile, so both start equal.
            // Points start at 0 and the melds list starts empty.
            return new CPlayerS { is_me = isMe, screen_index = seat, is_active = true, money = money, melds = new ArrayList(),
                                  public_profile = Profile(uid, name, money), points = 0 };
        }

        /// <summary>The join of a room where no hand runs yet: the client in seat 1, Bob in seat 2.</summary>
        public static CMessageGameJoin Join(long stake = 100) {
            // Only the stake can be chosen. Room id 3, token 77, room_state 0 and 10 seconds are
            // fixed, and the winners and discard lists start empty.
            return new CMessageGameJoin {
                players = new ArrayList { Player(1, true, 1001, "Alice"), Player(2, false, 2001, "Bob") },
                room_id = 3, room_state = 0, seconds = 10, token = 77, stake = stake,
                game_data = new CGameDataS { winners = new ArrayList(), discard = new ArrayList() }
            };
        }

        /// <summary>
        /// Each argument becomes one boxed int in rooms_status, in the order given: Lobby(5, 25)
        /// gives [5, 25], and no arguments give an empty list. unlock is always true.
        /// </summary>
        public static CMessageLobbyDisplay Lobby(params int[] populations) {
            var status = new ArrayList();
            foreach (var p in populations) {
                status.Add(p);
            }
            return new CMessageLobbyDisplay { rooms_status = status, unlock = true };
        }
    }
}
