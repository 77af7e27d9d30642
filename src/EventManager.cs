using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Routes the game's local events by name to listeners. Static, so the registry outlives scene
/// loads; listeners whose scene object has been destroyed are dropped when their event fires.
/// Each constant's value is its own name, except the error codes, which Overlord dispatches by
/// their type string.
/// </summary>
public static class EventManager {
    public const string USER_LOGOUT = "USER_LOGOUT";
    public const string ERROR_EVENT = "ERROR_EVENT";
    public const string ERROR_E007 = "E007";
    public const string ERROR_E009 = "E009";
    public const string ERROR_E011 = "E011";
    public const string ERROR_E012 = "E012";
    public const string MENU_TO_LOGIN = "MENU_TO_LOGIN";
    public const string INIT_LOBBY = "INIT_LOBBY";
    public const string INIT_GAME_SCENE = "INIT_GAME_SCENE";
    public const string SESSION_START_DATA = "SESSION_START_DATA";
    public const string UPDATE_ROOM = "UPDATE_ROOM";
    public const string JOIN_ROOM = "JOIN_ROOM";
    public const string SHUT_DOWN = "SHUT_DOWN";
    public const string ITEM_PURCHASED = "ITEM_PURCHASED";
    public const string IN_GAME_ITEM_BOUGHT = "IN_GAME_ITEM_BOUGHT";
    public const string REWARD_MONEY = "REWARD_MONEY";
    public const string REWARD_SYNEVO = "REWARD_SYNEVO";
    public const string UPDATE_CHIPS = "UPDATE_CHIPS";
    public const string UPDATE_SYNEVO = "UPDATE_SYNEVO";
    public const string INSUFFICIENT_FUNDS = "INSUFFICIENT_FUNDS";
    public const string TUTORIAL = "TUTORIAL";
    public const string GUEST_LOGIN = "GUEST_LOGIN";
    public const string BACK_BUTTON = "BACK_BUTTON";
    public const string LEADERBOARDS_ON_DEMAND = "LEADERBOARDS_ON_DEMAND";
    public const string NOTIFY_MESSAGE = "NOTIFY_MESSAGE";
    public const string GAME_PLAYER_JOIN = "GAME_PLAYER_JOIN";
    public const string GAME_PLAYER_EXIT = "GAME_PLAYER_EXIT";
    public const string UPDATE_DOUBLES = "UPDATE_DOUBLES";
    public const string UNDO_ACTIONS = "UNDO_ACTIONS";
    public const string UNDO_ACTIONS_COUNT_CHANGE = "UNDO_ACTIONS_COUNT_CHANGE";
    public const string RESET_PIECE_COLOR = "RESET_PIECE_COLOR";
    public const string RESET_BROKEN_STATUS = "RESET_BROKEN_STATUS";
    public const string TOGGLE_CANVAS_GROUPS = "TOGGLE_CANVAS_GROUPS";
    public const string TOGGLE_MAGNIFYING_GLASS = "TOGGLE_MAGNIFYING_GLASS";
    public const string PLAY_ONE_SHOT_SOUND = "PLAY_ONE_SHOT_SOUND";
    public const string PLAY_LOOP_SOUND = "PLAY_LOOP_SOUND";
    public const string PROFILE_UPDATE = "PROFILE_UPDATE";
    public const string PROFILE_ITEM_CHANGE = "PROFILE_ITEM_CHANGE";
    public const string PROFILE_PREVIEW_ITEM_CHANGE = "PROFILE_PREVIEW_ITEM_CHANGE";
    public const string SHOP_ITEM_SELECTED = "SHOP_ITEM_SELECTED";
    public const string PAYMENTS = "PAYMENTS";
    public const string PAYMENTS_LOADING_TOGGLE = "PAYMENTS_LOADING_TOGGLE";
    public const string DAILY_BONUS_REQUEST = "DAILY_BONUS_REQUEST";
    public const string CHANGE_LANGUAGE = "CHANGE_LANGUAGE";
    public const string ON_USER_HOLDER_CLICK = "ON_USER_HOLDER_CLICK";
    public const string IN_GAME_STATE = "IN_GAME_STATE";
    public const string END_GAME = "END_GAME";
    public const string REQUEST_BANNER_AD = "REQUEST_BANNER_AD";
    public const string SHOW_BANNER_AD = "SHOW_BANNER_AD";
    public const string HIDE_BANNER_AD = "HIDE_BANNER_AD";
    public const string DESTROY_BANNER_AD = "DESTROY_BANNER_AD";
    public const string SHOW_INTERSTITIAL_AD_LOBBY = "SHOW_INTERSTITIAL_AD_LOBBY";
    public const string SHOW_INTERSTITIAL_AD_GAME = "SHOW_INTERSTITIAL_AD_GAME";

    private static readonly Dictionary<string, List<UnityAction<object>>> _eventDictionary = new Dictionary<string, List<UnityAction<object>>>();

    /// <summary>
    /// A listener added twice is called twice, as with UnityEvent.
    /// </summary>
    public static void AddEventListener(string eventName, UnityAction<object> listener) {
        List<UnityAction<object>> listeners = null;
        if (!_eventDictionary.TryGetValue(eventName, out listeners)) {
            listeners = new List<UnityAction<object>>();
            _eventDictionary.Add(eventName, listeners);
        }
        listeners.Add(listener);
    }

    public static void RemoveEventListener(string eventName, UnityAction<object> listener) {
        List<UnityAction<object>> listeners = null;
        if (_eventDictionary.TryGetValue(eventName, out listeners)) {
            listeners.RemoveAll(l => l == listener);
        }
    }

    /// <summary>
    /// Listeners run in the order they were added, over a copy of the list, so a listener may add
    /// or remove listeners while the event fires. An exception from a listener is not caught.
    /// </summary>
    public static void TriggerEvent(string eventName, object payload) {
        List<UnityAction<object>> listeners = null;
        if (!_eventDictionary.TryGetValue(eventName, out listeners)) {
            return;
        }
        // A scene object's listener stays registered after its scene is unloaded; it is removed
        // here instead of being called on the destroyed object.
        listeners.RemoveAll(IsDestroyedTarget);
        UnityAction<object>[] current = listeners.ToArray();
        for (int i = 0; i < current.Length; i++) {
            if (!IsDestroyedTarget(current[i])) {
                current[i](payload);
            }
        }
    }

    private static bool IsDestroyedTarget(UnityAction<object> listener) {
        UnityEngine.Object target = listener.Target as UnityEngine.Object;
        return !ReferenceEquals(target, null) && target == null;
    }
}
