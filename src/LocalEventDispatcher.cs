/*
 * Sends every app-wide notification through one call to EventManager.TriggerEvent. Each wrapper
 * fixes the event name and the type of the payload it boxes, so callers such as LocalUserData's
 * setters, MatchData.SetNextMatchEvent and PlaySoundScript never spell event names themselves.
 * Wrappers without a payload rely on listeners reading shared state, so that state must be written
 * before the call. Listeners cast the payload back, so a wrapper's parameter type is the contract
 * with them.
 */
using com.renredex.goxlib.messages;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model.rummyboard;
using UnityEngine;

/// <summary>
/// Raises the EventManager events. Each wrapper names the event and the payload its listeners
/// cast to.
/// </summary>
public static class LocalEventDispatcher {
    /// <summary>
    /// The untyped entry point, which LocalUserData and MatchData also call directly. Any name and
    /// payload pass through unchecked, so a direct caller must pass the type that event's listeners
    /// cast to, for example a Sprite for PROFILE_ITEM_CHANGE.
    /// </summary>
    public static void DispatchEvent(string eventName, object payload = null) {
        EventManager.TriggerEvent(eventName, payload);
    }

    public static void DispatchEvent_Error(QMessageError error) {
        DispatchEvent(EventManager.ERROR_EVENT, error);
    }

    public static void DispatchEvent_UserLogout(Overlord.LogoutType logoutType) {
        DispatchEvent(EventManager.USER_LOGOUT, logoutType);
    }

    /// <summary>
    /// Goes through DispatchEvent_UserLogout, so Facebook logouts reach the same USER_LOGOUT
    /// listeners, with FACEBOOK as the payload.
    /// </summary>
    public static void DispatchEvent_UserLogoutFacebook() {
        DispatchEvent_UserLogout(Overlord.LogoutType.FACEBOOK);
    }

    public static void DispatchEvent_MainMenuToLogin() {
        DispatchEvent(EventManager.MENU_TO_LOGIN);
    }

    public static void DispatchEvent_InitLobby(bool returnFromGameScene) {
        DispatchEvent(EventManager.INIT_LOBBY, returnFromGameScene);
    }

    public static void DispatchEvent_InitGameScene() {
        DispatchEvent(EventManager.INIT_GAME_SCENE);
    }

    /// <summary>
    /// Listeners read the session data from LocalUserData, which is filled before this is raised.
    /// </summary>
    public static void DispatchEvent_SessionStartData() {
        DispatchEvent(EventManager.SESSION_START_DATA);
    }

    public static void DispatchEvent_RoomUpdate(CMessageLobbyUpdateRoom data) {
        DispatchEvent(EventManager.UPDATE_ROOM, data);
    }

    public static void DispatchEvent_JoinRoom(RoomEntry room) {
        DispatchEvent(EventManager.JOIN_ROOM, room);
    }

    public static void DispatchEvent_ShutDown() {
        DispatchEvent(EventManager.SHUT_DOWN);
    }

    public static void DispatchEvent_ItemPurchase(CItemS item) {
        DispatchEvent(EventManager.ITEM_PURCHASED, item);
    }

    public static void DispatchEvent_InGameItemBought(CMessagePurchaseSee data) {
        DispatchEvent(EventManager.IN_GAME_ITEM_BOUGHT, data);
    }

    /// <summary>
    /// The payload is the pending bonus stored in LocalUserData, as CheckPendingBonus passes it.
    /// </summary>
    public static void DispatchEvent_RewardMoney() {
        // PendingMoney is read at the moment of the call, and LocalUserData.ClearData sets it to
        // null, so a call after a clear hands listeners a null payload.
        DispatchEvent(EventManager.REWARD_MONEY, LocalUserData.PendingMoney);
    }

    public static void DispatchEvent_RewardSynevo() {
        // Like the money reward, this passes whatever PendingSynevo holds at call time, which may
        // be null.
        DispatchEvent(EventManager.REWARD_SYNEVO, LocalUserData.PendingSynevo);
    }

    public static void DispatchEvent_UpdateChips(long money) {
        // The balance is boxed as a long, so a listener must unbox it as long; unboxing it
        // straight to int throws InvalidCastException. LocalUserData.MoneyValue raises this on
        // every set, even when the value has not changed.
        DispatchEvent(EventManager.UPDATE_CHIPS, money);
    }

    public static void DispatchEvent_UpdateSynevo(long synevo) {
        // LocalUserData.SynevoValue raises this with the full long, while the private profile
        // stores only an int cast of it.
        DispatchEvent(EventManager.UPDATE_SYNEVO, synevo);
    }

    public static void DispatchEvent_InsufficientFunds(SynevoShopScreenUI.SynevoShopSection section) {
        DispatchEvent(EventManager.INSUFFICIENT_FUNDS, section);
    }

    public static void DispatchEvent_Tutorial() {
        DispatchEvent(EventManager.TUTORIAL);
    }

    public static void DispatchEvent_GuestLogin(object payload = null) {
        DispatchEvent(EventManager.GUEST_LOGIN, payload);
    }

    public static void DispatchEvent_BackButton(object payload) {
        DispatchEvent(EventManager.BACK_BUTTON, payload);
    }

    /// <summary>
    /// Listeners read the new lists from LocalUserData.
    /// </summary>
    public static void DispatchEvent_LeaderboardsOnDemand() {
        DispatchEvent(EventManager.LEADERBOARDS_ON_DEMAND);
    }

    public static void DispatchEvent_NotifyMessage(InstructionObject notice) {
        DispatchEvent(EventManager.NOTIFY_MESSAGE, notice);
    }

    /// <summary>
    /// The new player is the last entry of MatchData.Players.
    /// </summary>
    public static void DispatchEvent_PlayerJoin() {
        DispatchEvent(EventManager.GAME_PLAYER_JOIN);
    }

    public static void DispatchEvent_PlayerExit(CMessageGameExitPlayer data) {
        DispatchEvent(EventManager.GAME_PLAYER_EXIT, data);
    }

    /// <summary>
    /// The totals are in MatchData.
    /// </summary>
    public static void DispatchEvent_UpdateDoubles(object payload) {
        DispatchEvent(EventManager.UPDATE_DOUBLES, payload);
    }

    public static void DispatchEvent_UndoActions() {
        DispatchEvent(EventManager.UNDO_ACTIONS);
    }

    public static void DispatchEvent_ResetPieceColor() {
        DispatchEvent(EventManager.RESET_PIECE_COLOR);
    }

    public static void DispatchEvent_ToggleCanvasGroups(bool pieceGrabbed) {
        DispatchEvent(EventManager.TOGGLE_CANVAS_GROUPS, pieceGrabbed);
    }

    public static void DispatchEvent_ToggleMagnifyingGlass(bool active) {
        DispatchEvent(EventManager.TOGGLE_MAGNIFYING_GLASS, active);
    }

    public static void DispatchEvent_PlayOneShotSound(string soundKey) {
        DispatchEvent(EventManager.PLAY_ONE_SHOT_SOUND, soundKey);
    }

    /// <summary>
    /// A null key restarts the soundtrack.
    /// </summary>
    public static void DispatchEvent_PlayLoopSound(string soundKey) {
        DispatchEvent(EventManager.PLAY_LOOP_SOUND, soundKey);
    }

    public static void DispatchEvent_ProfileItemChange(Sprite itemSprite) {
        DispatchEvent(EventManager.PROFILE_ITEM_CHANGE, itemSprite);
    }

    public static void DispatchEvent_ProfilePreviewItemChange(Sprite itemSprite) {
        // ProfilePictureUI handles this event and PROFILE_ITEM_CHANGE with the same method, so
        // either one replaces ItemImage's sprite, and a null sprite clears it.
        DispatchEvent(EventManager.PROFILE_PREVIEW_ITEM_CHANGE, itemSprite);
    }
}
