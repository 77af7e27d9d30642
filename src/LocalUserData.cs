using System.Collections;
using System.Collections.Generic;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model.rummyboard;
using UnityEngine;

/// <summary>
/// The signed-in user's data from the session messages. Static, so it outlives scene loads; a
/// logout clears it.
/// </summary>
public static class LocalUserData {
    private static CUserProfilePublicS _userPublicProfile;
    private static CUserProfilePrivateS _userPrivateProfile;
    private static long _moneyValue;
    private static long _synevoValue;
    private static bool _isChatBanned;
    private static Dictionary<int, int> _roomsStatus = new Dictionary<int, int>();

    /// <summary>
    /// Setting a profile takes its money as the balance and raises PROFILE_UPDATE, whose listeners
    /// read the profile back from here.
    /// </summary>
    public static CUserProfilePublicS UserPublicProfile {
        get { return _userPublicProfile; }
        set {
            _userPublicProfile = value;
            if (_userPublicProfile != null) {
                _moneyValue = _userPublicProfile.money;
                LocalEventDispatcher.DispatchEvent(EventManager.PROFILE_UPDATE);
            }
        }
    }

    /// <summary>
    /// Setting a profile takes its synevo as the balance and its banned flag as the chat ban.
    /// </summary>
    public static CUserProfilePrivateS UserPrivateProfile {
        get { return _userPrivateProfile; }
        set {
            _userPrivateProfile = value;
            if (_userPrivateProfile != null) {
                _synevoValue = _userPrivateProfile.synevo;
                _isChatBanned = _userPrivateProfile.banned;
            }
        }
    }

    /// <summary>
    /// The chips balance. Each set is copied into the public profile, which the profile screens
    /// show, and raises UPDATE_CHIPS with the new value.
    /// </summary>
    public static long MoneyValue {
        get { return _moneyValue; }
        set {
            _moneyValue = value;
            if (_userPublicProfile != null) {
                _userPublicProfile.money = _moneyValue;
            }
            LocalEventDispatcher.DispatchEvent_UpdateChips(_moneyValue);
        }
    }

    /// <summary>
    /// The Synevo balance. Each set is copied into the private profile and raises UPDATE_SYNEVO
    /// with the new value.
    /// </summary>
    public static long SynevoValue {
        get { return _synevoValue; }
        set {
            _synevoValue = value;
            if (_userPrivateProfile != null) {
                _userPrivateProfile.synevo = (int)_synevoValue;
            }
            LocalEventDispatcher.DispatchEvent_UpdateSynevo(_synevoValue);
        }
    }

    /// <summary>
    /// A bonus waiting for its reward animation; cleared once the animation has applied it.
    /// </summary>
    public static CMessageMoneyBonus PendingMoney { get; set; }
    public static CMessageSynevoBonus PendingSynevo { get; set; }

    /// <summary>
    /// CItemS entries.
    /// </summary>
    public static ArrayList GameShop { get; set; }
    /// <summary>
    /// CCollectibleS entries.
    /// </summary>
    public static ArrayList GameCollection { get; set; }
    /// <summary>
    /// One stake (int) per room family.
    /// </summary>
    public static ArrayList RoomListStakes { get; set; }
    public static int RoomlistTaxMultiplier { get; set; }

    /// <summary>
    /// Players per room family, keyed by family index from 0.
    /// </summary>
    public static Dictionary<int, int> RoomsStatus {
        get { return _roomsStatus; }
        set { _roomsStatus = value; }
    }

    /// <summary>
    /// CLeaderS entries.
    /// </summary>
    public static ArrayList LeaderboardsGeneral { get; set; }
    public static ArrayList LeaderboardsGeneralMe { get; set; }
    public static ArrayList LeaderboardsMonthly { get; set; }
    public static ArrayList LeaderboardsMonthlyMe { get; set; }

    /// <summary>
    /// CShareS entries of the last share message.
    /// </summary>
    public static ArrayList SharesReceived { get; set; }

    public static Sprite ItemProfileSprite { get; set; }

    /// <summary>
    /// Guests log in with id -1 and the server gives them a negative uid, as the profile screen's
    /// guest name rule reads it.
    /// </summary>
    public static bool IsGuest {
        get { return _userPublicProfile != null && _userPublicProfile.uid < 0; }
    }

    public static bool IsNotNull {
        get { return _userPublicProfile != null && _userPrivateProfile != null; }
    }

    public static bool IsChatBanned {
        get { return _isChatBanned; }
        set { _isChatBanned = value; }
    }

    /// <summary>
    /// Raises no events.
    /// </summary>
    public static void ClearData() {
        _userPublicProfile = null;
        _userPrivateProfile = null;
        _moneyValue = 0;
        _synevoValue = 0;
        _isChatBanned = false;
        _roomsStatus = new Dictionary<int, int>();
        PendingMoney = null;
        PendingSynevo = null;
        GameShop = null;
        GameCollection = null;
        RoomListStakes = null;
        RoomlistTaxMultiplier = 0;
        LeaderboardsGeneral = null;
        LeaderboardsGeneralMe = null;
        LeaderboardsMonthly = null;
        LeaderboardsMonthlyMe = null;
        SharesReceived = null;
        ItemProfileSprite = null;
    }
}
