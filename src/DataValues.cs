/*
 * Holds the game client's shared constants in one class with no methods: server and client error
 * codes, achievement IDs with their group and medal-tier tables, preference and string-table keys,
 * gameplay numbers, layout and timing values, and network endpoints. The only code that runs is
 * the static field initializers. They build the dictionaries, lists, colors and composed URLs
 * before the class is first used, and they run top to bottom, so every collection must come after
 * the fields it reads. The const members are compiled into each caller. The static fields are
 * ordinary mutable globals that any code can reassign for the whole process.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * Data Values
 */
public class DataValues {
   //Error codes for server at action fault
   public const string ERR_BHV_FATAL = "EF";
   /// <summary>
   /// "EN" here has the same value as ENGLISH_ISO further down. A switch or lookup that mixes
   /// behaviour codes with language codes cannot tell those two apart, so each set should be
   /// compared only against its own members.
   /// </summary>
   public const string ERR_BHV_NORMAL = "EN";
   public const string ERR_BHV_UNLOCK = "UN";

   /// <summary>
   /// These run EC00 through EC06 with no gaps. Because they are const, a changed value reaches
   /// callers only when those callers are recompiled.
   /// </summary>
   public const string STR_EC00 = "EC00";
   public const string STR_EC01 = "EC01";
   public const string STR_EC02 = "EC02";
   public const string STR_EC03 = "EC03";
   public const string STR_EC04 = "EC04";
   public const string STR_EC05 = "EC05";
   public const string STR_EC06 = "EC06";

   /// <summary>
   /// The values are listed out of numeric order (E006, E007, E003, E011, E013, E014) and skip
   /// numbers, so nothing can depend on their order or on a numeric range. They are all distinct,
   /// which a switch over these consts needs, since duplicate case labels do not compile.
   /// </summary>
   public const string CLIENT_ERROR_NOT_ENOUGH_MONEY = "E006";
   public const string CLIENT_ERROR_COULD_NOT_JOIN = "E007";
   public const string CLIENT_ERROR_JOIN_LOBBY = "E003";
   public const string CLIENT_ERROR_SPECTATE = "E011";
   public const string CLIENT_ERROR_VERSION_INCOMPATIBLE = "E013";
   public const string CLIENT_ERROR_SMS_PAYMENT = "E014";

   // Error codes for discards that need additional strings
   public const string CLIENT_ERROR_DISCARD_GENERAL = "EG00";
   /// <summary>
   /// The EG series runs from EG00 to EG17 with no gaps, eighteen codes in all. EG17 continues the
   /// series even though its field name drops the DISCARD part.
   /// </summary>
   public const string CLIENT_ERROR_DISCARD_NO_PICKUP = "EG01";
   public const string CLIENT_ERROR_DISCARD_NO_MELDS_ON_BREAK = "EG02";
   public const string CLIENT_ERROR_DISCARD_INVALID_PICKUP_COUNT = "EG03";
   public const string CLIENT_ERROR_DISCARD_INVALID_PICKUPS = "EG04";
   public const string CLIENT_ERROR_DISCARD_NO_MELDS_ON_PICKUP = "EG05";
   public const string CLIENT_ERROR_DISCARD_MELDED_CARD_INVALID = "EG06";
   public const string CLIENT_ERROR_DISCARD_TRUMP_NOT_MELDED = "EG07";
   public const string CLIENT_ERROR_DISCARD_PICKUP_NOT_MELDED = "EG08";
   public const string CLIENT_ERROR_DISCARD_INVALID_BREAK = "EG09";
   public const string CLIENT_ERROR_DISCARD_INVALID_MELD = "EG10";
   public const string CLIENT_ERROR_DISCARD_TOO_FEW_POINTS = "EG11";
   public const string CLIENT_ERROR_DISCARD_ATTACH_NOT_EXISTS = "EG12";
   public const string CLIENT_ERROR_DISCARD_ATTACH_INVALID = "EG13";
   public const string CLIENT_ERROR_DISCARD_BREAK_NOT_PERMITTED = "EG14";
   public const string CLIENT_ERROR_DISCARD_ATTACH_NOT_PERMITTED = "EG15";
   public const string CLIENT_ERROR_DISCARD_MELD_NOT_PERMITTED = "EG16";
   public const string CLIENT_ERROR_CLOSE_ON_FULL_BOARD_MELD = "EG17";

	//messages
	public static string SYNEVO_SERVER_ERR_IP_CONFIG = "SYNEVO_ERR_0001";
	/// <summary>
	/// The value is spelled the same as the field name, as with most string-key fields below, so a
	/// text search for either one finds both.
	/// </summary>
	public static string CLIENT_USER_BANNED = "CLIENT_USER_BANNED";

   //ACHIEVEMENTS

   //NON-PROGRESSIVE ACHIEVEMENTS
   public static string ACHIEVEMENT_WELCOME = "WCM"; //just a welcome
   public static string ACHIEVEMENT_SOCIAL = "SOC"; //facebook like
   public static string ACHIEVEMENT_THIEF = "THF"; //connect with Facebook
   public static string ACHIEVEMENT_SAFE = "SAF"; //connect with Google+
   /// <summary>
   /// Each ID maps to itself, while the progressive dictionaries below map each ID to a shared
   /// group key. The initializer reads the four ID fields declared above. If it were moved above
   /// them, those fields would still be null, Dictionary.Add would throw ArgumentNullException, and
   /// the whole class would fail to initialize.
   /// </summary>
   public static Dictionary<string, string> ACHI_DICT_SOCIAL = new Dictionary<string, string>()
    {
    	{ACHIEVEMENT_WELCOME, ACHIEVEMENT_WELCOME}, 
    	{ACHIEVEMENT_SOCIAL, ACHIEVEMENT_SOCIAL}, 
    	{ACHIEVEMENT_THIEF, ACHIEVEMENT_THIEF}, 
    	{ACHIEVEMENT_SAFE, ACHIEVEMENT_SAFE}
    };

   //PROGRESSIVE ACHIEVEMENTS:
   //PLAY
   public static string ACHIEVEMENT_PLAY_1 = "PL1";//STR_CHEEV_PLAY_1
   public static string ACHIEVEMENT_PLAY_2 = "PL2";//STR_CHEEV_PLAY_2
   public static string ACHIEVEMENT_PLAY_3 = "PL3";//STR_CHEEV_PLAY_3
   public static string ACHIEVEMENT_PLAY_4 = "PL4";//STR_CHEEV_PLAY_4
   public static string ACHIEVEMENT_PLAY_5 = "PL5";//STR_CHEEV_PLAY_5
   public static string ACHIEVEMENT_PLAY_6 = "PL6";//STR_CHEEV_PLAY_6
   /// <summary>
   /// Every tier maps to its group key, which is the ID with the digit replaced by X: "PL1" through
   /// "PL6" all give "PLX". A repeated key in a collection initializer throws ArgumentException
   /// during type initialization, which breaks every use of DataValues, so each new ID must be
   /// unique.
   /// </summary>
   public static Dictionary<string, string> ACHI_DICT_PLAY = new Dictionary<string, string>() {
        { ACHIEVEMENT_PLAY_1, "PLX"} ,
        { ACHIEVEMENT_PLAY_2, "PLX"} ,
        { ACHIEVEMENT_PLAY_3, "PLX"} ,
        { ACHIEVEMENT_PLAY_4, "PLX"} ,
        { ACHIEVEMENT_PLAY_5, "PLX"} ,
        { ACHIEVEMENT_PLAY_6, "PLX"}
    };
   //INVITE
   public static string ACHIEVEMENT_INVITE_1 = "IV1";//STR_CHEEV_INVITE_1
   /// <summary>
   /// INVITE follows the PLAY pattern exactly: six tiers, IV1 to IV6, all mapping to "IVX".
   /// </summary>
   public static string ACHIEVEMENT_INVITE_2 = "IV2";//STR_CHEEV_INVITE_2
   public static string ACHIEVEMENT_INVITE_3 = "IV3";//STR_CHEEV_INVITE_3
   public static string ACHIEVEMENT_INVITE_4 = "IV4";//STR_CHEEV_INVITE_4
   public static string ACHIEVEMENT_INVITE_5 = "IV5";//STR_CHEEV_INVITE_5
   public static string ACHIEVEMENT_INVITE_6 = "IV6";//STR_CHEEV_INVITE_6
   public static Dictionary<string, string> ACHI_DICT_INVITE = new Dictionary<string, string>() {
        { ACHIEVEMENT_INVITE_1, "IVX"} ,
        { ACHIEVEMENT_INVITE_2, "IVX"} ,
        { ACHIEVEMENT_INVITE_3, "IVX"} ,
        { ACHIEVEMENT_INVITE_4, "IVX"} ,
        { ACHIEVEMENT_INVITE_5, "IVX"} ,
        { ACHIEVEMENT_INVITE_6, "IVX"}
    };
   //WINS
   public static string ACHIEVEMENT_WINS_1 = "WN1";//STR_CHEEV_MATCH_WINS_1
   public static string ACHIEVEMENT_WINS_2 = "WN2";//STR_CHEEV_MATCH_WINS_2
   public static string ACHIEVEMENT_WINS_3 = "WN3";//STR_CHEEV_MATCH_WINS_3
   public static string ACHIEVEMENT_WINS_4 = "WN4";//STR_CHEEV_MATCH_WINS_4
   public static string ACHIEVEMENT_WINS_5 = "WN5";//STR_CHEEV_MATCH_WINS_5
   public static string ACHIEVEMENT_WINS_6 = "WN6";//STR_CHEEV_MATCH_WINS_6
   public static Dictionary<string, string> ACHI_DICT_WINS = new Dictionary<string, string>() {
        { ACHIEVEMENT_WINS_1, "WNX"} ,
        { ACHIEVEMENT_WINS_2, "WNX"} ,
        { ACHIEVEMENT_WINS_3, "WNX"} ,
        { ACHIEVEMENT_WINS_4, "WNX"} ,
        { ACHIEVEMENT_WINS_5, "WNX"} ,
        { ACHIEVEMENT_WINS_6, "WNX"}
    };
   //CONSECUTIVE_WINS
   public static string ACHIEVEMENT_CONSECUTIVE_1 = "CS1";//STR_CHEEV_CON_WINS_1
   /// <summary>
   /// This is a six-tier group. Tiers 1 and 2 are in the bronze list, tiers 3 and 4 in silver, and
   /// tiers 5 and 6 in gold, the same split used by every six-tier group.
   /// </summary>
   public static string ACHIEVEMENT_CONSECUTIVE_2 = "CS2";//STR_CHEEV_CON_WINS_2
   public static string ACHIEVEMENT_CONSECUTIVE_3 = "CS3";//STR_CHEEV_CON_WINS_3
   public static string ACHIEVEMENT_CONSECUTIVE_4 = "CS4";//STR_CHEEV_CON_WINS_4
   public static string ACHIEVEMENT_CONSECUTIVE_5 = "CS5";//STR_CHEEV_CON_WINS_5
   public static string ACHIEVEMENT_CONSECUTIVE_6 = "CS6";//STR_CHEEV_CON_WINS_6
   public static Dictionary<string, string> ACHI_DICT_CONSECUTIVE = new Dictionary<string, string>() {
        { ACHIEVEMENT_CONSECUTIVE_1, "CSX"} ,
        { ACHIEVEMENT_CONSECUTIVE_2, "CSX"} ,
        { ACHIEVEMENT_CONSECUTIVE_3, "CSX"} ,
        { ACHIEVEMENT_CONSECUTIVE_4, "CSX"} ,
        { ACHIEVEMENT_CONSECUTIVE_5, "CSX"} ,
        { ACHIEVEMENT_CONSECUTIVE_6, "CSX"}
    };
   /// <summary>
   /// Unlike the other tables, the keys here are inline literals with no named fields. Six CW tiers
   /// map to "CWX", and six single keys map to themselves. This is the only dictionary not included
   /// in ACHI_DICTIONARIES, and none of its keys appears in any of the three medal lists.
   /// </summary>
   public static Dictionary<string, string> ACHI_DICT_FB = new Dictionary<string, string>() {
        { "CW1", "CWX"} ,
        { "CW2", "CWX"} ,
        { "CW3", "CWX"} ,
        { "CW4", "CWX"} ,
        { "CW5", "CWX"} ,
        { "CW6", "CWX"} ,
        { "WIN", "WIN"} ,
        { "JOK", "JOK"} ,
        { "TRU", "TRU"} ,
        { "PCT", "PCT"} ,
        { "CCL", "CCL"} ,
        { "LVL", "LVL"}
    };
   //POT_WINS
   public static string ACHIEVEMENT_POT_1 = "PT1";//STR_CHEEV_POT_WINS_1
   /// <summary>
   /// POT uses the PT prefix and maps its six tiers to "PTX".
   /// </summary>
   public static string ACHIEVEMENT_POT_2 = "PT2";//STR_CHEEV_POT_WINS_2
   public static string ACHIEVEMENT_POT_3 = "PT3";//STR_CHEEV_POT_WINS_3
   public static string ACHIEVEMENT_POT_4 = "PT4";//STR_CHEEV_POT_WINS_4
   public static string ACHIEVEMENT_POT_5 = "PT5";//STR_CHEEV_POT_WINS_5
   public static string ACHIEVEMENT_POT_6 = "PT6";//STR_CHEEV_POT_WINS_6
   public static Dictionary<string, string> ACHI_DICT_POT = new Dictionary<string, string>() {
        { ACHIEVEMENT_POT_1, "PTX"} ,
        { ACHIEVEMENT_POT_2, "PTX"} ,
        { ACHIEVEMENT_POT_3, "PTX"} ,
        { ACHIEVEMENT_POT_4, "PTX"} ,
        { ACHIEVEMENT_POT_5, "PTX"} ,
        { ACHIEVEMENT_POT_6, "PTX"}
    };
   //FIST_FIVE_WINS
   public static string ACHIEVEMENT_J_ONE_1 = "KW1";//STR_CHEEV_FIVE_WINS_1
   /// <summary>
   /// The group key comes from the value prefix, KW, not from the field name. For example, "KW4"
   /// maps to "KWX".
   /// </summary>
   public static string ACHIEVEMENT_J_ONE_2 = "KW2";//STR_CHEEV_FIVE_WINS_2
   public static string ACHIEVEMENT_J_ONE_3 = "KW3";//STR_CHEEV_FIVE_WINS_3
   public static string ACHIEVEMENT_J_ONE_4 = "KW4";//STR_CHEEV_FIVE_WINS_4
   public static string ACHIEVEMENT_J_ONE_5 = "KW5";//STR_CHEEV_FIVE_WINS_5
   public static string ACHIEVEMENT_J_ONE_6 = "KW6";//STR_CHEEV_FIVE_WINS_6
   public static Dictionary<string, string> ACHI_DICT_J_ONE = new Dictionary<string, string>() {
        { ACHIEVEMENT_J_ONE_1, "KWX"} ,
        { ACHIEVEMENT_J_ONE_2, "KWX"} ,
        { ACHIEVEMENT_J_ONE_3, "KWX"} ,
        { ACHIEVEMENT_J_ONE_4, "KWX"} ,
        { ACHIEVEMENT_J_ONE_5, "KWX"} ,
        { ACHIEVEMENT_J_ONE_6, "KWX"}
    };
   //USED_TRUMP
   public static string ACHIEVEMENT_TRUMP_1 = "TW1";//STR_CHEEV_USE_TRUMP_1
   public static string ACHIEVEMENT_TRUMP_2 = "TW2";//STR_CHEEV_USE_TRUMP_2
   public static string ACHIEVEMENT_TRUMP_3 = "TW3";//STR_CHEEV_USE_TRUMP_3
   public static string ACHIEVEMENT_TRUMP_4 = "TW4";//STR_CHEEV_USE_TRUMP_4
   public static string ACHIEVEMENT_TRUMP_5 = "TW5";//STR_CHEEV_USE_TRUMP_5
   public static string ACHIEVEMENT_TRUMP_6 = "TW6";//STR_CHEEV_USE_TRUMP_6
   public static Dictionary<string, string> ACHI_DICT_TRUMP = new Dictionary<string, string>() {
        { ACHIEVEMENT_TRUMP_1, "TWX"} ,
        { ACHIEVEMENT_TRUMP_2, "TWX"} ,
        { ACHIEVEMENT_TRUMP_3, "TWX"} ,
        { ACHIEVEMENT_TRUMP_4, "TWX"} ,
        { ACHIEVEMENT_TRUMP_5, "TWX"} ,
        { ACHIEVEMENT_TRUMP_6, "TWX"}
    };
   //TWO_JOLLIES_WINS
   public static string ACHIEVEMENT_J_TWO_1 = "WW1";//STR_CHEEV_TWO_JOK_WIN_1
   /// <summary>
   /// As with J_ONE, the value prefix WW sets the group key, so "WW2" maps to "WWX".
   /// </summary>
   public static string ACHIEVEMENT_J_TWO_2 = "WW2";//STR_CHEEV_TWO_JOK_WIN_2
   public static string ACHIEVEMENT_J_TWO_3 = "WW3";//STR_CHEEV_TWO_JOK_WIN_3
   public static string ACHIEVEMENT_J_TWO_4 = "WW4";//STR_CHEEV_TWO_JOK_WIN_4
   public static string ACHIEVEMENT_J_TWO_5 = "WW5";//STR_CHEEV_TWO_JOK_WIN_5
   public static string ACHIEVEMENT_J_TWO_6 = "WW6";//STR_CHEEV_TWO_JOK_WIN_6
   public static Dictionary<string, string> ACHI_DICT_J_TWO = new Dictionary<string, string>() {
        { ACHIEVEMENT_J_TWO_1, "WWX"} ,
        { ACHIEVEMENT_J_TWO_2, "WWX"} ,
        { ACHIEVEMENT_J_TWO_3, "WWX"} ,
        { ACHIEVEMENT_J_TWO_4, "WWX"} ,
        { ACHIEVEMENT_J_TWO_5, "WWX"} ,
        { ACHIEVEMENT_J_TWO_6, "WWX"}
   };
   //JOLLY_WINS
   public static string ACHIEVEMENT_J_WIN_1 = "JW1";//STR_CHEEV_JOLLY_WINS_1
   public static string ACHIEVEMENT_J_WIN_2 = "JW2";//STR_CHEEV_JOLLY_WINS_2
   public static string ACHIEVEMENT_J_WIN_3 = "JW3";//STR_CHEEV_JOLLY_WINS_3
   public static string ACHIEVEMENT_J_WIN_4 = "JW4";//STR_CHEEV_JOLLY_WINS_4
   public static string ACHIEVEMENT_J_WIN_5 = "JW5";//STR_CHEEV_JOLLY_WINS_5
   public static string ACHIEVEMENT_J_WIN_6 = "JW6";//STR_CHEEV_JOLLY_WINS_6
   public static Dictionary<string, string> ACHI_DICT_J_WIN = new Dictionary<string, string>() {
        { ACHIEVEMENT_J_WIN_1, "JWX"} ,
        { ACHIEVEMENT_J_WIN_2, "JWX"} ,
        { ACHIEVEMENT_J_WIN_3, "JWX"} ,
        { ACHIEVEMENT_J_WIN_4, "JWX"} ,
        { ACHIEVEMENT_J_WIN_5, "JWX"} ,
        { ACHIEVEMENT_J_WIN_6, "JWX"}
   };
   //CREDIT_COUNT
   public static string ACHIEVEMENT_CREDIT_1 = "CR1";//STR_CHEEV_CREDIT_1
   public static string ACHIEVEMENT_CREDIT_2 = "CR2";//STR_CHEEV_CREDIT_2
   public static string ACHIEVEMENT_CREDIT_3 = "CR3";//STR_CHEEV_CREDIT_3
   public static string ACHIEVEMENT_CREDIT_4 = "CR4";//STR_CHEEV_CREDIT_4
   public static string ACHIEVEMENT_CREDIT_5 = "CR5";//STR_CHEEV_CREDIT_5
   public static string ACHIEVEMENT_CREDIT_6 = "CR6";//STR_CHEEV_CREDIT_6
   public static Dictionary<string, string> ACHI_DICT_CREDIT = new Dictionary<string, string>() {
        { ACHIEVEMENT_CREDIT_1, "CRX"} ,
        { ACHIEVEMENT_CREDIT_2, "CRX"} ,
        { ACHIEVEMENT_CREDIT_3, "CRX"} ,
        { ACHIEVEMENT_CREDIT_4, "CRX"} ,
        { ACHIEVEMENT_CREDIT_5, "CRX"} ,
        { ACHIEVEMENT_CREDIT_6, "CRX"}
   };
   //CREDIT_POINTS
   public static string ACHIEVEMENT_POINTS_TOTAL1 = "PC1";//STR_CHEEV_POINTS_1
   public static string ACHIEVEMENT_POINTS_TOTAL2 = "PC2";//STR_CHEEV_POINTS_2
   public static string ACHIEVEMENT_POINTS_TOTAL3 = "PC3";//STR_CHEEV_POINTS_3
   public static string ACHIEVEMENT_POINTS_TOTAL4 = "PC4";//STR_CHEEV_POINTS_4
   public static string ACHIEVEMENT_POINTS_TOTAL5 = "PC5";//STR_CHEEV_POINTS_5
   public static string ACHIEVEMENT_POINTS_TOTAL6 = "PC6";//STR_CHEEV_POINTS_6
   public static Dictionary<string, string> ACHI_DICT_POINTS_TOTAL = new Dictionary<string, string>() {
        { ACHIEVEMENT_POINTS_TOTAL1, "PCX"} ,
        { ACHIEVEMENT_POINTS_TOTAL2, "PCX"} ,
        { ACHIEVEMENT_POINTS_TOTAL3, "PCX"} ,
        { ACHIEVEMENT_POINTS_TOTAL4, "PCX"} ,
        { ACHIEVEMENT_POINTS_TOTAL5, "PCX"} ,
        { ACHIEVEMENT_POINTS_TOTAL6, "PCX"}
   };
   //BREAK_LENGTH
   public static string ACHIEVEMENT_BREAK_LENGTH1 = "BL1";//STR_CHEEV_BREAK_LEN_1
   /// <summary>
   /// Groups with three tiers (BREAK_LENGTH, BREAK_FREQUENCY, MELDPCT_SINGLE, STEAL_COUNT,
   /// MELDLINES, FOOT) put one tier in each medal list. Tier 1 goes to bronze, 2 to silver and 3 to
   /// gold.
   /// </summary>
   public static string ACHIEVEMENT_BREAK_LENGTH2 = "BL2";//STR_CHEEV_BREAK_LEN_2
   public static string ACHIEVEMENT_BREAK_LENGTH3 = "BL3";//STR_CHEEV_BREAK_LEN_3
   public static Dictionary<string, string> ACHI_DICT_BREAK_LENGTH = new Dictionary<string, string>() {
        { ACHIEVEMENT_BREAK_LENGTH1, "BLX"} ,
        { ACHIEVEMENT_BREAK_LENGTH2, "BLX"} ,
        { ACHIEVEMENT_BREAK_LENGTH3, "BLX"}
   };
   //BREAK_FREQUENCY
   public static string ACHIEVEMENT_BREAK_FREQUENCY1 = "BF1";//STR_CHEEV_BREAK_FREQ_1
   public static string ACHIEVEMENT_BREAK_FREQUENCY2 = "BF2";//STR_CHEEV_BREAK_FREQ_2
   public static string ACHIEVEMENT_BREAK_FREQUENCY3 = "BF3";//STR_CHEEV_BREAK_FREQ_3
   public static Dictionary<string, string> ACHI_DICT_BREAK_FREQ = new Dictionary<string, string>() {
        { ACHIEVEMENT_BREAK_FREQUENCY1, "BFX"} ,
        { ACHIEVEMENT_BREAK_FREQUENCY2, "BFX"} ,
        { ACHIEVEMENT_BREAK_FREQUENCY3, "BFX"}
   };
   //BREAK_TOTAL
   public static string ACHIEVEMENT_BREAK_TOTAL1 = "BT1";//STR_CHEEV_BREAK_TOT_1
   public static string ACHIEVEMENT_BREAK_TOTAL2 = "BT2";//STR_CHEEV_BREAK_TOT_2
   public static string ACHIEVEMENT_BREAK_TOTAL3 = "BT3";//STR_CHEEV_BREAK_TOT_3
   public static string ACHIEVEMENT_BREAK_TOTAL4 = "BT4";//STR_CHEEV_BREAK_TOT_4
   public static string ACHIEVEMENT_BREAK_TOTAL5 = "BT5";//STR_CHEEV_BREAK_TOT_5
   public static string ACHIEVEMENT_BREAK_TOTAL6 = "BT6";//STR_CHEEV_BREAK_TOT_6
   public static Dictionary<string, string> ACHI_DICT_BREAK_TOTAL = new Dictionary<string, string>() {
        { ACHIEVEMENT_BREAK_TOTAL1, "BTX"} ,
        { ACHIEVEMENT_BREAK_TOTAL2, "BTX"} ,
        { ACHIEVEMENT_BREAK_TOTAL3, "BTX"} ,
        { ACHIEVEMENT_BREAK_TOTAL4, "BTX"} ,
        { ACHIEVEMENT_BREAK_TOTAL5, "BTX"} ,
        { ACHIEVEMENT_BREAK_TOTAL6, "BTX"}
   };
   //MELD_PCT_TOTAL
   public static string ACHIEVEMENT_MELDPCT_TOTAL1 = "MT1";//STR_CHEEV_MELDPCT_TOTAL_1
   /// <summary>
   /// MELDPCT_TOTAL uses the MT prefix, while MELDPCT_SINGLE below uses MI. The two groups never
   /// share keys.
   /// </summary>
   public static string ACHIEVEMENT_MELDPCT_TOTAL2 = "MT2";//STR_CHEEV_MELDPCT_TOTAL_2
   public static string ACHIEVEMENT_MELDPCT_TOTAL3 = "MT3";//STR_CHEEV_MELDPCT_TOTAL_3
   public static string ACHIEVEMENT_MELDPCT_TOTAL4 = "MT4";//STR_CHEEV_MELDPCT_TOTAL_4
   public static string ACHIEVEMENT_MELDPCT_TOTAL5 = "MT5";//STR_CHEEV_MELDPCT_TOTAL_5
   public static string ACHIEVEMENT_MELDPCT_TOTAL6 = "MT6";//STR_CHEEV_MELDPCT_TOTAL_6
   public static Dictionary<string, string> ACHI_DICT_MELDPCT_TOTAL = new Dictionary<string, string>() {
        { ACHIEVEMENT_MELDPCT_TOTAL1, "MTX"} ,
        { ACHIEVEMENT_MELDPCT_TOTAL2, "MTX"} ,
        { ACHIEVEMENT_MELDPCT_TOTAL3, "MTX"} ,
        { ACHIEVEMENT_MELDPCT_TOTAL4, "MTX"} ,
        { ACHIEVEMENT_MELDPCT_TOTAL5, "MTX"} ,
        { ACHIEVEMENT_MELDPCT_TOTAL6, "MTX"}
    };
   //MELD_PCT_SINGLE
   public static string ACHIEVEMENT_MELDPCT_SINGLE1 = "MI1";//STR_CHEEV_MELDPCT_INT_1
   public static string ACHIEVEMENT_MELDPCT_SINGLE2 = "MI2";//STR_CHEEV_MELDPCT_INT_2
   public static string ACHIEVEMENT_MELDPCT_SINGLE3 = "MI3";//STR_CHEEV_MELDPCT_INT_3
   public static Dictionary<string, string> ACHI_DICT_MELDPCT_SINGLE = new Dictionary<string, string>() {
        { ACHIEVEMENT_MELDPCT_SINGLE1, "MIX"} ,
        { ACHIEVEMENT_MELDPCT_SINGLE2, "MIX"} ,
        { ACHIEVEMENT_MELDPCT_SINGLE3, "MIX"}
   };
   //STEAL_COUNT
   public static string ACHIEVEMENT_STEAL_COUNT1 = "SI1";//STR_CHEEV_STEAL_INT_1
   /// <summary>
   /// STEAL_COUNT uses SI and STEAL_TOTAL uses ST. Their group keys, "SIX" and "STX", are different
   /// even though the names are alike.
   /// </summary>
   public static string ACHIEVEMENT_STEAL_COUNT2 = "SI2";//STR_CHEEV_STEAL_INT_2
   public static string ACHIEVEMENT_STEAL_COUNT3 = "SI3";//STR_CHEEV_STEAL_INT_3
   public static Dictionary<string, string> ACHI_DICT_STEAL_COUNT = new Dictionary<string, string>() {
        { ACHIEVEMENT_STEAL_COUNT1, "SIX"} ,
        { ACHIEVEMENT_STEAL_COUNT2, "SIX"} ,
        { ACHIEVEMENT_STEAL_COUNT3, "SIX"}
   };
   //STEAL_TOTAL
   public static string ACHIEVEMENT_STEAL_TOTAL1 = "ST1";//STR_CHEEV_STEAL_TOT_1
   public static string ACHIEVEMENT_STEAL_TOTAL2 = "ST2";//STR_CHEEV_STEAL_TOT_2
   public static string ACHIEVEMENT_STEAL_TOTAL3 = "ST3";//STR_CHEEV_STEAL_TOT_3
   public static string ACHIEVEMENT_STEAL_TOTAL4 = "ST4";//STR_CHEEV_STEAL_TOT_4
   public static string ACHIEVEMENT_STEAL_TOTAL5 = "ST5";//STR_CHEEV_STEAL_TOT_5
   public static string ACHIEVEMENT_STEAL_TOTAL6 = "ST6";//STR_CHEEV_STEAL_TOT_6
   public static Dictionary<string, string> ACHI_DICT_STEAL_TOTAL = new Dictionary<string, string>() {
        { ACHIEVEMENT_STEAL_TOTAL1, "STX"} ,
        { ACHIEVEMENT_STEAL_TOTAL2, "STX"} ,
        { ACHIEVEMENT_STEAL_TOTAL3, "STX"} ,
        { ACHIEVEMENT_STEAL_TOTAL4, "STX"} ,
        { ACHIEVEMENT_STEAL_TOTAL5, "STX"} ,
        { ACHIEVEMENT_STEAL_TOTAL6, "STX"}
   };
   //MELD_LINES
   public static string ACHIEVEMENT_MELDLINES1 = "MC1";//STR_CHEEV_MELDLINES_1
   public static string ACHIEVEMENT_MELDLINES2 = "MC2";//STR_CHEEV_MELDLINES_2
   public static string ACHIEVEMENT_MELDLINES3 = "MC3";//STR_CHEEV_MELDLINES_3
   public static Dictionary<string, string> ACHI_DICT_MELDLINES = new Dictionary<string, string>() {
        { ACHIEVEMENT_MELDLINES1, "MCX"} ,
        { ACHIEVEMENT_MELDLINES2, "MCX"} ,
        { ACHIEVEMENT_MELDLINES3, "MCX"}
   };
   //BOTTOM_CARD_MELDED
   public static string ACHIEVEMENT_FOOT1 = "FT1";//STR_CHEEV_FOOT_1
   /// <summary>
   /// FOOT is the last three-tier group. Its keys, FT1 to FT3, map to "FTX".
   /// </summary>
   public static string ACHIEVEMENT_FOOT2 = "FT2";//STR_CHEEV_FOOT_2
   public static string ACHIEVEMENT_FOOT3 = "FT3";//STR_CHEEV_FOOT_3
   public static Dictionary<string, string> ACHI_DICT_FOOT = new Dictionary<string, string>() {
        { ACHIEVEMENT_FOOT1, "FTX"} ,
        { ACHIEVEMENT_FOOT2, "FTX"} ,
        { ACHIEVEMENT_FOOT3, "FTX"}
   };
   /// <summary>
   /// There are 36 entries: WELCOME and SOCIAL, tiers 1 and 2 of the fourteen six-tier groups (28
   /// IDs), and tier 1 of the six three-tier groups. This list is a mutable List&lt;string&gt;
   /// shared by the whole process, so any change made to it at runtime is seen everywhere.
   /// </summary>
   public static List<string> BRONZE_ACHIEVEMENTS_LIST = new List<string>{
			ACHIEVEMENT_SOCIAL,
			ACHIEVEMENT_MELDLINES1,
			ACHIEVEMENT_BREAK_FREQUENCY1,
			ACHIEVEMENT_MELDPCT_SINGLE1,
			ACHIEVEMENT_STEAL_COUNT1,
			ACHIEVEMENT_WELCOME,
            ACHIEVEMENT_PLAY_1,
            ACHIEVEMENT_INVITE_1,
            ACHIEVEMENT_WINS_1,
            ACHIEVEMENT_CONSECUTIVE_1,
            ACHIEVEMENT_POT_1,
            ACHIEVEMENT_CREDIT_1,
            ACHIEVEMENT_J_ONE_1,
            ACHIEVEMENT_J_TWO_1,
            ACHIEVEMENT_TRUMP_1,
            ACHIEVEMENT_J_WIN_1,
            ACHIEVEMENT_PLAY_2,
            ACHIEVEMENT_INVITE_2,
            ACHIEVEMENT_WINS_2,
            ACHIEVEMENT_CONSECUTIVE_2,
            ACHIEVEMENT_POT_2,
            ACHIEVEMENT_STEAL_TOTAL1,
            ACHIEVEMENT_BREAK_TOTAL1,
            ACHIEVEMENT_MELDPCT_TOTAL1,
            ACHIEVEMENT_POINTS_TOTAL1,
            ACHIEVEMENT_FOOT1,
            ACHIEVEMENT_CREDIT_2,
            ACHIEVEMENT_J_ONE_2,
            ACHIEVEMENT_TRUMP_2,
            ACHIEVEMENT_J_TWO_2,
            ACHIEVEMENT_J_WIN_2,
            ACHIEVEMENT_BREAK_TOTAL2,
            ACHIEVEMENT_STEAL_TOTAL2,
            ACHIEVEMENT_MELDPCT_TOTAL2,
            ACHIEVEMENT_POINTS_TOTAL2,
            ACHIEVEMENT_BREAK_LENGTH1
	};
	/// <summary>
	/// There are 35 entries: THIEF, tiers 3 and 4 of every six-tier group (28), and tier 2 of every
	/// three-tier group (6). Across the three lists, each of the 106 IDs in ACHI_DICTIONARIES
	/// appears exactly once (36 + 35 + 35).
	/// </summary>
	public static List<string> SILVER_ACHIEVEMENTS_LIST = new List<string>{
			ACHIEVEMENT_THIEF,
			ACHIEVEMENT_MELDLINES2,
			ACHIEVEMENT_BREAK_FREQUENCY2,
			ACHIEVEMENT_MELDPCT_SINGLE2,
			ACHIEVEMENT_STEAL_COUNT2,
			ACHIEVEMENT_PLAY_3,
            ACHIEVEMENT_INVITE_3,
            ACHIEVEMENT_WINS_3,
            ACHIEVEMENT_CONSECUTIVE_3,
            ACHIEVEMENT_POT_3,
            ACHIEVEMENT_CREDIT_3,
            ACHIEVEMENT_J_ONE_3,
            ACHIEVEMENT_TRUMP_3,
            ACHIEVEMENT_J_TWO_3,
            ACHIEVEMENT_J_WIN_3,
            ACHIEVEMENT_BREAK_TOTAL3,
            ACHIEVEMENT_STEAL_TOTAL3,
            ACHIEVEMENT_MELDPCT_TOTAL3,
            ACHIEVEMENT_POINTS_TOTAL3,
            ACHIEVEMENT_FOOT2,
            ACHIEVEMENT_PLAY_4,
            ACHIEVEMENT_INVITE_4,
            ACHIEVEMENT_WINS_4,
            ACHIEVEMENT_CONSECUTIVE_4,
            ACHIEVEMENT_POT_4,
            ACHIEVEMENT_CREDIT_4,
            ACHIEVEMENT_J_ONE_4,
            ACHIEVEMENT_TRUMP_4,
            ACHIEVEMENT_J_TWO_4,
            ACHIEVEMENT_J_WIN_4,
            ACHIEVEMENT_BREAK_TOTAL4,
            ACHIEVEMENT_STEAL_TOTAL4,
            ACHIEVEMENT_MELDPCT_TOTAL4,
            ACHIEVEMENT_POINTS_TOTAL4,
            ACHIEVEMENT_BREAK_LENGTH2
	};
	/// <summary>
	/// There are 35 entries: SAFE, tiers 5 and 6 of every six-tier group, and tier 3 of every
	/// three-tier group. A new achievement tier is in no medal list until it is added to one of the
	/// three.
	/// </summary>
	public static List<string> GOLD_ACHIEVEMENTS_LIST = new List<string>{
			ACHIEVEMENT_SAFE,
			ACHIEVEMENT_MELDLINES3,
			ACHIEVEMENT_BREAK_FREQUENCY3,
			ACHIEVEMENT_MELDPCT_SINGLE3,
			ACHIEVEMENT_STEAL_COUNT3,
			ACHIEVEMENT_PLAY_5,
            ACHIEVEMENT_INVITE_5,
            ACHIEVEMENT_WINS_5,
            ACHIEVEMENT_CONSECUTIVE_5,
            ACHIEVEMENT_POT_5,
            ACHIEVEMENT_CREDIT_5,
            ACHIEVEMENT_J_ONE_5,
            ACHIEVEMENT_TRUMP_5,
            ACHIEVEMENT_J_TWO_5,
            ACHIEVEMENT_J_WIN_5,
            ACHIEVEMENT_BREAK_TOTAL5,
            ACHIEVEMENT_STEAL_TOTAL5,
            ACHIEVEMENT_MELDPCT_TOTAL5,
            ACHIEVEMENT_POINTS_TOTAL5,
            ACHIEVEMENT_FOOT3,
            ACHIEVEMENT_PLAY_6,
            ACHIEVEMENT_INVITE_6,
            ACHIEVEMENT_WINS_6,
            ACHIEVEMENT_CONSECUTIVE_6,
            ACHIEVEMENT_POT_6,
            ACHIEVEMENT_CREDIT_6,
            ACHIEVEMENT_J_ONE_6,
            ACHIEVEMENT_TRUMP_6,
            ACHIEVEMENT_J_TWO_6,
            ACHIEVEMENT_J_WIN_6,
            ACHIEVEMENT_BREAK_TOTAL6,
            ACHIEVEMENT_STEAL_TOTAL6,
            ACHIEVEMENT_MELDPCT_TOTAL6,
            ACHIEVEMENT_POINTS_TOTAL6,
            ACHIEVEMENT_BREAK_LENGTH3
	};
	//USER ITEMS
	public static string PROFILE_KEY = "PROFILE_";
	/// <summary>
	/// The key prefixes end in an underscore so that an ID appended to them stays separate. PNG_EXT
	/// includes its leading dot.
	/// </summary>
	public static string ACHIEVEMENT_KEY = "ACHIEVEMENT_KEY_";
	public static string ITEM_KEY = "ITEM_";
	public static string PNG_EXT = ".png";

	// How often to parse the received XML in seconds
	public static float COROUTINE_PARSE_INTERVAL = 0.05f;

	//games constants defines
	public static Color COLOR_RED = ColorX.FromHex ("#E10000FF");
	public static Color COLOR_BLACK = Color.black;
	public static Color COLOR_BLUE = ColorX.FromHex ("#007BFFFF");
	public static Color COLOR_YELLOW = ColorX.FromHex ("#FFB500FF");
	
	/// <summary>
	/// As a worked sum, three pieces at 10 and three at 5 give 30 + 15 = 45, the same number as
	/// MIN_FIRST_MELD_POINTS. One piece at 25 plus two at 10 also gives 45.
	/// </summary>
	public static int PIECE_NO_1_POINTS = 25;
	public static int PIECE_LOW_POINTS = 5;
	public static int PIECE_HIGH_POINTS = 10;
	public static int PIECE_JOLLY_POINTS = 50;

	/// <summary>
	/// A first meld must reach this many points. The piece values above count toward it. For
	/// example, one jolly at 50 alone passes, while four high pieces at 10 each give 40 and fall
	/// short.
	/// </summary>
	public static int MIN_FIRST_MELD_POINTS = 45;

	/// <summary>
	/// This is the total count of pieces in a set, and the stack limits below are counted against
	/// it.
	/// </summary>
	public static int TOTAL_NO_OF_PIECES = 106;

	public static int BREAK_DISCARD_STACK_LESS = 2;
	public static int BREAK_DISCARD_STACK = 4;
	public static float SMALL_OFFSET = 15f;
	public static float CHAT_HEIGHT_OFFSET = 20.5f;

	/// <summary>
	/// Both delays are const floats of 0.3, kept separate so that the shop and screen timings can
	/// change independently.
	/// </summary>
	public const float SHOP_ITEM_ANIM_DELAY = 0.3f;
	public const float SCREEN_ANIM_DELAY = 0.3f;

	/// <summary>
	/// PIECE_ANIM_SPEED, DEFAULT_ANIM_SPEED and DEFAULT_ANIM_DURATION are all 0.5 but are separate
	/// fields, so changing one leaves the others as they are.
	/// </summary>
	public const float PIECE_ANIM_SPEED = 0.5f;
	public const float DEFAULT_ANIM_SPEED = 0.5f;
	public static float MELD_EVAL_POS_OFFSET = 15f;

	/// <summary>
	/// When used as scene names, these strings must match the scene assets exactly, including case.
	/// </summary>
	public const string GAME_SCENE_NAME = "GameScene";
	public const string LOBBY_SCENE = "MainMenuScene";

	/// <summary>
	/// The four limits are multiples of 14. 70 is five steps of 14, and 14 is one step. They must
	/// stay in descending order, first to fourth.
	/// </summary>
	public const int PIECES_STACK_1ST_LIMIT = 70;
	/// <summary>
	/// The gaps between the limits are 28, 14 and 14, so the first step is twice the size of the
	/// other two.
	/// </summary>
	public const int PIECES_STACK_2ND_LIMIT = 42;
	public const int PIECES_STACK_3RD_LIMIT = 28;
	public const int PIECES_STACK_4TH_LIMIT = 14;

	//STRINGS-RELATED DATA------------

	public static string XMLFileName = "Strings/strings";
	/// <summary>
	/// Each value differs from its field name. If a value is changed, anything already stored under
	/// the old string is no longer found under the new one.
	/// </summary>
	public static string LANGUAGE_PPREF_KEY = "language";
	public static string SOUNDS_PPREF_KEY = "sounds_save";
	public static string MUSIC_PPREF_KEY = "music_save";
   public static string VIBRATIONS_PPREF_KEY = "vibrations_save";

	public static string GUEST_ACCESS = "GUEST_ACCESS";
   /// <summary>
   /// LEVEL_NAME_PREFIX has no trailing underscore, unlike ACHI_TITLE_PREFIX, so a suffix joined to
   /// it starts right after "TITLE".
   /// </summary>
   public static string LEVEL_NAME_PREFIX = "STR_LVL_TITLE";
   /// <summary>
   /// The title and description prefixes are the same string and differ only in their suffixes. For
   /// example, joining "STR_CHEEV_", "PLAY_1" and "_TITLE" gives "STR_CHEEV_PLAY_1_TITLE", and
   /// using "_DESC" instead gives "STR_CHEEV_PLAY_1_DESC".
   /// </summary>
   public static string ACHI_TITLE_PREFIX = "STR_CHEEV_";
   public static string ACHI_FB_TITLE_PREFIX = "STR_FB_";
   public static string ACHI_TITLE_SUFIX = "_TITLE";
   public static string ACHI_DESCR_PREFIX = "STR_CHEEV_";
   public static string ACHI_DESCR_SUFIX = "_DESC";

   //STRING-RELATED - ISO CODES
   public const string ENGLISH_ISO = "EN";
   /// <summary>
   /// The ISO values are uppercase two-letter language codes. Each one has a display-name const
   /// below it, six pairs in all.
   /// </summary>
   public const string GERMAN_ISO = "DE";
   public const string RUSSIAN_ISO = "RU";
   public const string TURKISH_ISO = "TR";
   public const string SPANISH_ISO = "ES";
   public const string ROMANIAN_ISO = "RO";
   public const string TURKISH = "Türk";
   /// <summary>
   /// Display names are plain const strings. Because some contain non-ASCII letters, the source
   /// file's text encoding must keep them intact.
   /// </summary>
   public const string ENGLISH = "English";
   public const string RUSSIAN = "Russian";
   public const string GERMAN = "German";
   public const string SPANISH = "Español";
   public const string ROMANIAN = "Română";
													
   /// <summary>
   /// There are 21 dictionaries: every table above except ACHI_DICT_FB. Each key belongs to a
   /// different prefix, so an ID is found in at most one of them. This list must come after all the
   /// dictionaries, because a reference read before its initializer runs is stored as null, and
   /// iterating over that entry would then fail.
   /// </summary>
   public static List<Dictionary<string, string>> ACHI_DICTIONARIES = new List<Dictionary<string, string>>() {
		 			ACHI_DICT_SOCIAL,
			 		ACHI_DICT_WINS,
			 		ACHI_DICT_PLAY,
			 		ACHI_DICT_POINTS_TOTAL,
					ACHI_DICT_BREAK_FREQ,
					ACHI_DICT_BREAK_LENGTH,
					ACHI_DICT_BREAK_TOTAL,
					ACHI_DICT_CONSECUTIVE,
					ACHI_DICT_CREDIT,
					ACHI_DICT_FOOT,
					ACHI_DICT_INVITE,
					ACHI_DICT_J_ONE,
					ACHI_DICT_J_TWO,
					ACHI_DICT_J_WIN,
					ACHI_DICT_MELDLINES,
					ACHI_DICT_MELDPCT_SINGLE,
					ACHI_DICT_MELDPCT_TOTAL,
					ACHI_DICT_POT,
					ACHI_DICT_TRUMP,
					ACHI_DICT_STEAL_COUNT,
					ACHI_DICT_STEAL_TOTAL
									};

	/// <summary>
	/// This is literal display text with a trailing plus sign, not a string-table key like its
	/// neighbours.
	/// </summary>
	public static string EXP_INCREASE_STR = "Exp. +";
	public static string STR_HEADER_GUEST = "STR_HEADER_GUEST";
	public static string STR_BONUS_VALUE = "STR_BONUS_VALUE";
	public static string STR_NOTICE_START = "STR_NOTICE_START";
	public static string STR_NOTICE_GAME_END = "STR_NOTICE_GAME_END";
   public static string STR_NOTICE_CANCEL = "STR_NOTICE_CANCEL";
   public static string STR_NOTICE_DOUBLE = "STR_NOTICE_DOUBLE";
   public static string STR_NOTICE_PICKUP = "STR_NOTICE_PICKUP";
   public static string STR_NOTICE_DISCARD = "STR_NOTICE_DISCARD";
   public static string STR_NOTICE_TRUMP = "STR_NOTICE_TRUMP";
   public static string STR_NOTICE_WIN_OTHER = "STR_NOTICE_WIN_OTHER";
   public static string STR_NOTICE_WIN_ME = "STR_NOTICE_WIN_ME";
   public static string STR_NOTICE_DRAW = "STR_NOTICE_DRAW";
   public static string STR_NOTICE_TRUMP_PICKUP = "STR_NOTICE_TRUMP_PICKUP";
	public static string STR_NOTICE_OLD_CARD = "STR_NOTICE_OLD_CARD";
	public static string STR_NOTICE_OLD_MELD = "STR_NOTICE_OLD_MELD";
   public static string STR_NOTICE_FIRST = "STR_NOTICE_FIRST";
	public static string STR_NOTICE_OTHER_TURN = "STR_NOTICE_OTHER_TURN";
	public static string STR_NOTICE_PLAYERS_WAIT = "STR_NOTICE_PLAYERS_WAIT";
	public static string STR_NOTICE_REFUSE = "STR_NOTICE_REFUSE";
	public static string STR_NOTICE_CLIENT_TURN = "STR_NOTICE_CLIENT_TURN";
   public static string STR_GAME_REFUSED = "STR_GAME_REFUSED";
   public static string STR_GAME_REFUSED_BY = "STR_GAME_REFUSED_BY";
   public static string STR_ROOM_NAME = "STR_ROOM_NAME";
   public static string STR_TUT_CAN_MELD = "STR_TUT_CAN_MELD";
   public static string STR_TUT_TOOFEW = "STR_TUT_TOOFEW";
   public static string STR_TUT_TOOFEW_LESS = "STR_TUT_TOOFEW_LESS";
   public static string STR_TUT_NOBREAK = "STR_TUT_NOBREAK";
	public static string STR_TUT_TOOEARLY = "STR_TUT_TOOEARLY";
	public static string STR_TUT_WRONG_TURN = "STR_TUT_WRONG_TURN";
	public static string STR_TUT_BREAK_DISCARD = "STR_TUT_BREAK_DISCARD";
	public static string STR_HEADER_DAILY = "Daily bonus";
	public static string STR_HEADER_DAILY_NEXT = "Daily bonus next";
	public static string STR_HEADER_BUY_BUTTON = "STR_HEADER_BUY_BUTTON";
   public static string STR_HEADER_BUY_YOURSELF_BUTTON = "STR_HEADER_BUY_YOURSELF_BUTTON";

	//String stuff
	public static string STRING_DOESNT_EXIST_IN_XML = "STRING_DOESNT_EXIST_IN_XML";
	public static string STR_NOTICE_GAME_IN_PROGRESS = "STR_NOTICE_GAME_IN_PROGRESS";
	public static string STR_RATE_US = "STR_RATE_US";
	public static string STR_RATE_US_TITLE = "STR_RATE_US_TITLE";
	public static string STR_NOTICE_NO_MELDS_TRUMP = "STR_NOTICE_NO_MELDS_TRUMP";
	public static string STR_NOTICE_DRAW_TRUMP = "STR_NOTICE_DRAW_TRUMP";
	public static string STR_NOTICE_RECONNECT = "STR_NOTICE_RECONNECT";
   public static string STR_TUT_MUST_BE_PLAYING = "STR_TUT_MUST_BE_PLAYING";

	//-----------
	public static long BILLION = 1000000000;
	public static long MILLION = 1000000;
	public static long THOUSAND = 1000;

	/// <summary>
	/// The letters pair with the magnitudes above in the same order: B with BILLION, M with MILLION
	/// and K with THOUSAND. As a worked number, 2,500,000 / MILLION is 2 in long division and 2.5
	/// in floating point.
	/// </summary>
	public static string BILLION_ACRONIM = "B";
	public static string MILLION_ACRONIM = "M";
	public static string THOUSAND_ACRONIM = "K";
	public static string DOLLAR_SYMBOL = "$";

	//ASSETS DATA
   public static string SOUNDS_ASSETS_PATH = "Assets/Sounds";

	/// <summary>
	/// These are tag keys whose values differ from their field names, so renaming a field does not
	/// change the key.
	/// </summary>
	public static string STR_WINNER_TAG = "STR_GAME_WINNER";
	public static string STR_GAME_POINTS_TAG = "STR_GAME_POINTS";
	public static string FBLoginCreds = "FACEBOOK_LOGIN_CREDS";

	public static string FB_APP_LINK = "https://apps.facebook.com/APP_NAMESPACE";

	/// <summary>
	/// A float limit of 30. Like most fields here, it is mutable, so code may change it at runtime
	/// for the whole process.
	/// </summary>
	public static float CONNECTION_TIME_OUT_LIMIT = 30.0f;

	//CHAT
	public static float CHAT_PERCENT_OF_SCREEN = 0.25f;
	/// <summary>
	/// This is separate from DEFAULT_ANIM_SPEED even though both are 0.5. CHAT_PERCENT_OF_SCREEN
	/// above is a fraction, not a percent: 0.25 of a 1080-unit screen is 270.
	/// </summary>
	public static float DEFAULT_ANIM_DURATION = 0.5f;

	//CHAT INPUT FIELD LIMIT
	public static int INPUT_CHARACTER_LIMIT = 255;
	/// <summary>
	/// The integer literal 5 converts implicitly to the float field.
	/// </summary>
	public static float CHAT_BUBBLE_DISPLAY_TIME = 5;
	/// <summary>
	/// This 64-character raw message limit is separate from the 255-character input limit above,
	/// and smaller.
	/// </summary>
	public static int CHAT_RAW_MESSAGE_MAX_LENGTH = 64;
	/// <summary>
	/// Four entries, each eight hex digits with alpha. Count is 4, so any index into this list must
	/// stay between 0 and 3.
	/// </summary>
	public static List<string> CHAT_COLORS = new List<string>() { "#175283FF", "#007021FF", "#8006B5FF", "#9B3333FF" };

	//Report Users URL
	public static string GAME_ZONE = "Rummyboard";
	/// <summary>
	/// Each endpoint comes as a live and dev pair. The report URLs have no trailing slash, while
	/// the purchase URLs end with one, so anything appended to the purchase URLs must not start
	/// with a slash.
	/// </summary>
	public static string REPORT_USER_URL = "https://api.game.example/api/reportUser";
	public static string REPORT_USER_URL_DEV = "https://api-dev.game.example/api/reportUser";
	public static string PURCHASE_URL_DEV = "https://api-dev.game.example/api/validatePayment/";
	public static string PURCHASE_URL = "https://api.game.example/api/validatePayment/";

	public static string FB_MOBILE_USER_LOGIN_URL_DEV = "https://api-dev.game.example/" + GAME_ZONE.ToLower() + "/api/loginMobileUser/v2/";
	public static string FB_MOBILE_USER_LOGIN_URL = "https://api.game.example/" + GAME_ZONE.ToLower() + "/api/loginMobileUser/v2/";

	//FACEBOOK SHARE LINK
	public static string APP_LINK = "https://fb.me/APP_LINK_ID";

	/// <summary>
	/// Both base URLs end with a slash, so a file name is appended directly.
	/// </summary>
	public static string ACHIEVEMENT_URL = "https://cdn.game.example/goxshoplive/openrummyv2/achievements512/";
	public static string ITEM_URL = "https://cdn.game.example/goxshoplive/openrummyv2/items2048/";

	/// <summary>
	/// A literal token with braces and brackets. Matching it as text requires all of those
	/// characters to be present.
	/// </summary>
	public static string PLAYER_TAG = "{[PLAYER]}";
	//Login Constants
	
	public static string CONF_LOGIN_SCHEME_UIDTOKEN = "UT";
	/// <summary>
	/// These are two-letter scheme codes, compared as strings.
	/// </summary>
	public static string CONF_LOGIN_SCHEME_USERPASS = "UP";
	public static string CONF_LOGIN_SCHEME_GUEST = "GT";

	//Sms Constants
	public static string TEST_SMS_NUMBER = "00000000";

	// Sms Shop Link
	public static string SMS_PURCHASE_URL = string.Empty;


	/// <summary>
	/// 1 is the top of Unity's 0 to 1 audio volume range.
	/// </summary>
	public static float MAX_VOLUME_ALLOWED = 1f;

	// Daily Bonus
	public const string DAILY_TIMER_PPREF = "DAILY_TIMER_PPREF";

	/// <summary>
	/// A per-day count, stored as a mutable static int.
	/// </summary>
	public static int REWARDED_VIDE_AD_VIEW_LIMIT_PER_DAY = 10;


	/// <summary>
	/// Two const keys in lowercase snake case, unlike most keys in this class.
	/// </summary>
	public const string DeepLinkContextKey = "deeplink_context";
	public const string PromoCodeKey = "promo_code";

   //ACCESS-RELATED
   public static string ACCESS_UNKNOWN = "0";
   /// <summary>
   /// The access codes are digits stored as strings, "0" to "4", so they compare equal only to
   /// strings. For example, "1" never equals the integer 1.
   /// </summary>
   public static string ACCESS_SYNEVO = "1";
   public static string ACCESS_FACEBOOK = "2";
   public static string ACCESS_SITE = "3";
   public static string ACCESS_TABLET = "4";

   //RECONNECT-RELATED
   public static string RECONNECT_DEBUG_TAG = "RECONNECT | ";

   // Credit item sprite ids
   public const string CREDIT_ITEM_VIEW_TAG_BEST_DEAL_SPRITE_ID = "BD";
   /// <summary>
   /// Two-letter sprite IDs, kept as consts.
   /// </summary>
   public const string CREDIT_ITEM_VIEW_TAG_BEST_VALUE_SPRITE_ID = "BV";

   //IMAGE 
   public const float IMAGE_ANIM_SPEED = 1f;

   // Font sizes
   public static float FONT_SIZE_DEFAULT_PIECE = 80f;
	/// <summary>
	/// At 100 against 80, meld pieces use a font 1.25 times the default piece size.
	/// </summary>
	public static float FONT_SIZE_MELD_PIECE = 100f;

	public static int MELD_TRIGGER_TRUE = 0;

   //SOCKET-RELATED (HOST & PORTS)
   public const int SIGNAL_STR_CEIL = 1000;
   /// <summary>
   /// Hosts and ports are separate consts, so code can pair any host with any port. 80 and 81 are
   /// the TCP live and dev ports, 8880 is the plain WebSocket port and 8443 is the TLS one.
   /// </summary>
   public const string HOST_LIVE = "wss.game.example";
   public const string HOST_DEV = "203.0.113.23";
   public const string HOST_GOXBOX = "172.22.22.2"; // our test server...
   public const int PORT_TCP_LIVE = 80;
   public const int PORT_TCP_DEV = 81;
   public const int PORT_WS = 8880;
   public const int PORT_WSS = 8443;

   /// <summary>
   /// This path ends with a slash, while SOUNDS_ASSETS_PATH does not, so joining onto each one
   /// needs different handling.
   /// </summary>
   public static string RESOURCES_ASSETS_PATH = "Assets/Resources/";

   public static string TUTORIALS_URL = "https://cdn.game.example/rummymeldv2/tutorial_assets/";
   /// <summary>
   /// The file URI scheme prefix, put in front of a local path to form a URL.
   /// </summary>
   public static string LOCAL_PATH_PREFIX = "file://";

   /// <summary>
   /// The live endpoint, with a trailing slash.
   /// </summary>
   public static string IP_CONFIG_URL = "https://api.game.example/api/initEdge/";

   /// <summary>
   /// These start empty or at zero and are plain mutable statics. Their value at any moment is
   /// whatever was last assigned anywhere in the process.
   /// </summary>
   public static string FB_LOGIN_RESPONSE_JSON = string.Empty;
   public static float PIECE_WIDTH = 0.0f;
   public static float PIECE_HEIGHT = 0.0f;
   /// <summary>
   /// A row holds at most 16 pieces.
   /// </summary>
   public static int MAX_PIECES_IN_ROW = 16;

   /// <summary>
   /// The offset is x +5 and y -5. The unary plus has no effect.
   /// </summary>
   public static Vector2 PIECE_ON_BOARD_ROW_OFFSET = new Vector2(+5.0f, -5.0f);

   //External intents
   public static string MARKET_GOOGLE_URL = "market://details?id=";

   //COUNTRY-RELATED
   public static string COUNTRY_URL = "https://cdn.game.example/appsv2/webfacebook/country_flags/";
   /// <summary>
   /// A key prefix ending in an underscore, like PROFILE_KEY and ITEM_KEY above.
   /// </summary>
   public static string COUNTRY_KEY = "country_key_";

   //FRAME RATE
   public static int MAX_FRAME_RATE = 45;
   /// <summary>
   /// The frame rate is bounded between 10 and 45, with a 5-second reset time as a float.
   /// </summary>
   public static int MIN_FRAME_RATE = 10;
   public static float MAX_FRAME_RATE_RESET_TIME_SECONDS = 5.0f;

   //DEBUG FILE LOG
   public static string DEBUG_FILE_OUTPUT = "/LogOutput";

   //RATE-RELATED STUFF
   public static int RATE_APP_GAMES_THRESHHOLD = 3;
   /// <summary>
   /// These are four distinct ints. -1 sits outside the 0 to 2 range used by the other three.
   /// </summary>
   public const int RATE_US_NO_ACTION = -1;
   public const int RATE_US_RATED = 2;
   public const int RATE_US_REMINDER = 1;
   public const int RATE_US_DECLINE = 0;
   /// <summary>
   /// A double measured in days, set to 1 here. The game threshold above is an int of 3.
   /// </summary>
   public static double RATE_US_DAYS_THRESHHOLD = 1; // days

   public static string CURRENCY_SYNEVO = "CURRENCY_SYNEVO";
   public static string CURRENCY_CHIPS = "CURRENCY_CHIPS";
   /// <summary>
   /// 5 seconds, as an int.
   /// </summary>
   public static int DISABLE_BACK_SECONDS = 5;

   //ROOMS
   public static int ROOMS_MAX_PLAYERS = 100;
   /// <summary>
   /// The room colors use six hex digits with no alpha pair, unlike the eight-digit colors
   /// elsewhere in this class.
   /// </summary>
   public static string ROOM_FREE_COLOR_HEX = "#00ff00";
   public static string ROOM_FILLING_UP_COLOR_HEX = "#ffcf00";
   public static string ROOM_FULL_COLOR_HEX = "#df1c00";

   /// <summary>
   /// Expiration is in minutes as a double (5), and the loading wait is in seconds as a float (10).
   /// </summary>
   public static double AD_EXPIRATION_PERIOD_MINS = 5;
   public static float AD_LOADING_MAX_WAIT_TIME = 10.0f; // in sec


   //CLIENT ERROR
   public const string CLIENT_LOGIN_ERROR = "CLIENT_LOGIN_ERROR";

   //standard request URLs
   public static string SYNEVO_REQUEST_REWARDED_VIDEO_LIVE = "https://api.game.example/api/reward-video-views";
   /// <summary>
   /// Two callback-kind strings whose values are uppercase words.
   /// </summary>
   public static string FYBER_CALLBACK_OFFER_WALL = "OFFER_WALL";
   public static string FYBER_CALLBACK_REWARDED_VIDEO = "REWARDED_VIDEO";

	/// <summary>
	/// Caps the number of concurrent requests at 50. It is a mutable static int.
	/// </summary>
	public static int MAX_ACTIVE_WWW_REQUESTS = 50;
}
