/*
 * Keeps a table's player seats, a public array of UserHolder components addressed by 1-based seat
 * numbers, in step with match events. Handlers registered in Init react to joins, exits, seat
 * clicks, chat, item picks, achievements, spectator switches and reward grants. They read
 * Overlord.Instance.MatchData and LocalUserData and write to the matching seat. Other game code
 * calls the public methods to fill seats, update money and points, run turn timers and mark stolen
 * meld pieces. MatchData.ClientSeatIndex ties the local user to a seat, and the code treats 0 or
 * less as having no seat. Init must run before events arrive, since it registers the handlers and
 * numbers the seats.
 */
using System;
using System.Text;
using com.renredex.goxlib.messages.rummyboard;
using UnityEngine;
using com.renredex.goxlib.model.rummyboard;
using UnityEngine.UI;

public class SeatsManager : MonoBehaviour {

    /// <summary>
    /// Array position i holds seat number i + 1. GetSeatAt, CleanSeat, the UpdatePlayerHolder
    /// overloads and most other methods take the 1-based seat number. SetItemSpriteFor,
    /// GetSeatItemPosition, HideSeatItemImage and ShowSeatItemImage index this array directly, so
    /// they take the 0-based position.
    /// </summary>
    public UserHolder[] Seats;
    private UserHolder _clientUserSeat;
    private GameObject centralGO;

    /// <summary>
    /// Null when there is no match data or the client is not seated. Otherwise it is the seat at
    /// ClientSeatIndex, found through GetSeatAt.
    /// </summary>
    public UserHolder ClientUserSeat {
        get {
            return Overlord.Instance.MatchData != null ? GetClientUserHolderSeat () : null;
        }
    }

    private UserHolder GetClientUserHolderSeat () {
        return Overlord.Instance.MatchData.ClientSeatIndex > 0 ? GetSeatAt ( Overlord.Instance.MatchData.ClientSeatIndex ) : null;
    }

    public void Init () {
        AddListeners ();

        // Each seat gets its number and a chat colour from its array position, so
        // DataValues.CHAT_COLORS needs at least as many entries as there are seats.
        for ( int i = 0 ; i < Seats.Length ; i++ ) {
            Seats[ i ].CelIndex     = i + 1;
            Seats[ i ].ChatColorHex = DataValues.CHAT_COLORS[ i ];
        }
    }

    /// <summary>
    /// Replays rewards that are still stored in LocalUserData, for example ones whose animation
    /// never completed. Each handler reads the pending value again itself, so the argument passed
    /// here only satisfies the listener signature.
    /// </summary>
    public void CheckPendingBonus()
    {
        if(LocalUserData.PendingSynevo!=null)
        {
            OnRewardSynevo(LocalUserData.PendingSynevo);
        }
        
        if(LocalUserData.PendingMoney != null)
        {
            OnRewardMoney(LocalUserData.PendingMoney);
        }
    }

    private void AddListeners () {
        EventManager.AddEventListener ( EventManager.GAME_PLAYER_JOIN, OnPlayerJoin );
        EventManager.AddEventListener ( EventManager.GAME_PLAYER_EXIT, OnPlayerExit );
        EventManager.AddEventListener ( EventManager.ON_USER_HOLDER_CLICK, OnHolderClick );
        EventManager.AddEventListener ( EventManager.REWARD_SYNEVO, OnRewardSynevo );
        EventManager.AddEventListener ( EventManager.REWARD_MONEY, OnRewardMoney );
        SFSEventManager.AddEventListener ( SFSEventManager.MSG_CHAT, OnMessageReceived );
        SFSEventManager.AddEventListener ( SFSEventManager.MSG_SWITCH_SPECT, SitClientPlayer );
        SFSEventManager.AddEventListener ( SFSEventManager.MSG_ITEM_SELECT, OnItemSelect );
        SFSEventManager.AddEventListener ( SFSEventManager.MSG_INGAME_CHEEV, OnAchievement );
    }

    /// <summary>
    /// Only the first seat whose profile uid matches the message is updated, because of the break.
    /// New achievements are appended to the existing list. Recent achievements are replaced with a
    /// fresh list holding only the message's entries.
    /// </summary>
    private void OnAchievement ( object arg0 ) {
        CMessageIngameCheev cheevEvent = ( CMessageIngameCheev ) arg0;
        
        Util.Log ( "CMessageIngameCheevEvent: " );
        Util.Log ( "User uid: " + cheevEvent.uid );
        
        for ( int i = 0; i < Seats.Length; i++ ) {
            if ( Seats[ i ].UserProfile != null && Seats[ i ].UserProfile.uid == cheevEvent.uid ) {
                for ( int j = 0; j < cheevEvent.new_cheevz.Count; j++ ) {
                    Util.Log ( "new_cheevz: " + j + " - " + cheevEvent.new_cheevz[ j ] );
                    
                    Seats[ i ].UserProfile.achievements.Add ( cheevEvent.new_cheevz[ j ] );
                }

                Seats[ i ].UserProfile.recent_achievements = new System.Collections.ArrayList();
                for ( int j = 0; j < cheevEvent.new_recent_cheevz.Count; j++ ) {
                    Util.Log ( "new_recent_cheevz: " + j + " - " + cheevEvent.new_recent_cheevz[ j ] );
                    Seats[ i ].UserProfile.recent_achievements.Add ( cheevEvent.new_recent_cheevz[ j ] );
                }
                break;
            }
        }
    }

    /// <summary>
    /// The pending reward is cleared only in the completion callback, so if the animation never
    /// completes, PendingSynevo stays set and CheckPendingBonus will play it again. PendingSynevo must
    /// not be null here, or the access to synevo_bonus throws.
    /// </summary>
    private void OnRewardSynevo ( object arg0 ) {
        // Nothing happens, and the pending reward stays set, when there is no reward animator or
        // no match data.
        if ( Overlord.Instance.RewardAnimator != null && Overlord.Instance.MatchData != null ) {
            // Captured into a local so the callback applies the same reward even if PendingSynevo is
            // replaced while the animation runs.
            var synevoBonus = LocalUserData.PendingSynevo;
            
            if ( Overlord.Instance.MatchData.ClientSeatIndex > 0 ) {
                // The condition uses Unity's object-to-bool conversion, so the animation is
                // skipped when the client's seat component is missing or destroyed.
                if (Seats[ Overlord.Instance.MatchData.ClientSeatIndex - 1 ] )
                    Overlord.Instance.RewardAnimator.CurrencyAnimation ( Seats[ Overlord.Instance.MatchData.ClientSeatIndex - 1 ].RectTransform,
                                                                         true,
                                                                         synevoBonus.synevo_bonus,
                                                                         () => {
                                                                             LocalUserData.SynevoValue     = synevoBonus.synevo_total;
                                                                             
                                                                             synevoBonus = null;
                                                                             LocalUserData.PendingSynevo = null;
                                                                         } );
            }
            else
            {
                // With no client seat, the coin animation runs from an empty object placed at the
                // main camera's position. It gets a RectTransform so the cast below succeeds.
                if ( centralGO == null ) {
                    centralGO = SRInstantiate.Instantiate(new GameObject ());
                    centralGO.AddComponent<RectTransform>();
                    centralGO.transform.position = Camera.main.transform.position;
                }
                
                Overlord.Instance.RewardAnimator.CurrencyAnimation ( ( RectTransform ) centralGO.transform,
                                                                     true,
                                                                     synevoBonus.synevo_bonus,
                                                                     () => {
                                                                         LocalUserData.SynevoValue     = synevoBonus.synevo_total;
                                                                         
                                                                         synevoBonus = null;
                                                                         LocalUserData.PendingSynevo = null;
                                                                     } );
            }
        }
    }

    /// <summary>
    /// Same flow as OnRewardSynevo for money: the total is applied and the pending value cleared only
    /// once the animation completes.
    /// </summary>
    private void OnRewardMoney ( object arg0 ) {
        // The argument is ignored. The bonus is read from LocalUserData.PendingMoney, which must
        // be non-null, or reading money_bonus throws.
        if ( Overlord.Instance.RewardAnimator != null && Overlord.Instance.MatchData != null ) {
            var moneyBonus = LocalUserData.PendingMoney;
            
            if ( Overlord.Instance.MatchData.ClientSeatIndex > 0 ) {
                if (Seats[ Overlord.Instance.MatchData.ClientSeatIndex - 1 ] )
                    Overlord.Instance.RewardAnimator.CurrencyAnimation ( Seats[ Overlord.Instance.MatchData.ClientSeatIndex - 1 ].RectTransform,
                                                                         false,
                                                                         moneyBonus.money_bonus,
                                                                         () => {
                                                                             LocalUserData.MoneyValue     = moneyBonus.money_total;
                                                                             
                                                                             moneyBonus = null;
                                                                             LocalUserData.PendingMoney = null;
                                                                         } );
            }
            else
            {
                // Same lazily created camera anchor as the Synevo branch, shared by both reward
                // types.
                if ( centralGO == null ) {
                    centralGO = SRInstantiate.Instantiate(new GameObject ());
                    centralGO.AddComponent<RectTransform>();
                    centralGO.transform.position = Camera.main.transform.position;
                }
                
                Overlord.Instance.RewardAnimator.CurrencyAnimation ( ( RectTransform ) centralGO.transform,
                                                                     false,
                                                                     moneyBonus.money_bonus,
                                                                     () => {
                                                                         LocalUserData.MoneyValue     = moneyBonus.money_total;
                                                                         
                                                                         moneyBonus = null;
                                                                         LocalUserData.PendingMoney = null;
                                                                     } );
            }
        }
    }

    private void OnItemSelect ( object arg0 ) {
        UpdateUserItem ( ( CMessageItemSelect ) arg0 );
    }

    /// <summary>
    /// The seat animates the experience gained, which is the difference between the match's new
    /// value and the stored profile value. For example, 1500 − 1200 animates 300. MatchData must be
    /// non-null here, because this method does not check it.
    /// </summary>
    public void AnimateClientExp () {
        if ( Overlord.Instance.MatchData.ClientSeatIndex > 0 )
        {
            if ( Seats[ Overlord.Instance.MatchData.ClientSeatIndex - 1 ] ) {
                Seats[ Overlord.Instance.MatchData.ClientSeatIndex - 1 ].AnimateExp ( Overlord.Instance.MatchData.ClientNewExpCurrent - LocalUserData.UserPrivateProfile.exp_current);
            }
        }
    }

    /// <summary>
    /// Takes a 1-based seat number, so index 1 returns the first seat's position.
    /// </summary>
    public Vector3 GetSeatPosition ( int index ) {
        return Seats[ index - 1 ].RectTransform.position;
    }

    /// <summary>
    /// Messages from the local user are skipped, presumably because they are shown elsewhere. Every
    /// seat whose profile uid matches shows the bubble, since the loop does not stop at the first
    /// match.
    /// </summary>
    public void ShowUserChatBubble ( CMessageChat data ) {
        if ( data.uid != LocalUserData.UserPublicProfile.uid )
        {
            for ( int i = 0; i < Seats.Length; i++ )
            {
                if ( Seats[ i ].UserProfile != null && Seats[ i ].UserProfile.uid == data.uid )
                {
                    Seats[ i ].ShowChatBubble ( data.raw_message );
                }
            }
        }
    }

    private void OnMessageReceived ( object arg0 ) {
        // The argument must be a CMessageChat. Any other type becomes null through "as", and
        // reading data.uid then throws.
        ShowUserChatBubble ( arg0 as CMessageChat );
    }

    /// <summary>
    /// Takes a 0-based array position, unlike GetSeatAt.
    /// </summary>
    public void SetItemSpriteFor ( int index, Sprite spr, string iconSmall ) {
        Seats[ index ].SetItemSprite ( spr );
        Seats[ index ].SetIconURL ( iconSmall );
    }

    public Vector3 GetSeatItemPosition ( int index ) {
        return Seats[ index ].ItemImage.rectTransform.position;
    }

    public void HideSeatItemImage ( int index ) {
        Util.HideObject ( Seats[ index ].ItemImage.gameObject );
    }

    public void ShowSeatItemImage ( int index ) {
        Util.ShowObject ( Seats[ index ].ItemImage.gameObject );
    }

    public void ShowSeats () {
        for ( int i = 0 ; i < Seats.Length ; i++ ) {
            Seats[ i ].Show ();
        }
    }

    private void OnHolderClick ( object arg0 ) {
        // The event carries a boxed 1-based seat number, which is cast straight to int.
        int i = ( int ) arg0;
        Log("OnHolderClick: " + i );

        // Guests are sent to the login flow, and their click has no other effect.
        if ( LocalUserData.IsGuest )
        {
            LocalEventDispatcher.DispatchEvent_GuestLogin(null);
            return;
        }
        
        // Clicking an occupied seat opens that player's profile. Clicking an empty seat asks to
        // sit the client there, passing the same 1-based number.
        if ( Seats[ i - 1 ].UserProfile != null )
            GameGUI.Instance.OnHolderProfileClick ( Seats[ i - 1 ].UserProfile );
        else
            GameGUI.Instance.SitDownOnHolder ( i );
    }
    
    private void Log ( object s ) {
        Util.Log ( "SeatsManager " + s, ColorX.FromHex ( "#528738FF" ) );
    }

    public void CleanSeat ( int index ) {
        Log("CleanSeat... index " + index );
        // Seat numbers of 0 or less are ignored, so a ClientSeatIndex meaning "no seat" can be
        // passed safely. Numbers above the seat count would still throw.
        if ( index <= 0 )
            return;
        
        GetSeatAt(index).MeldZone.Clear();
        GetSeatAt ( index ).ResetTurnTimer ();
        GetSeatAt ( index ).RemoveTimerListeners ();
        GetSeatAt(index).ResetHolder(false);
    }

    /// <summary>
    /// Marks meld pieces whose encoded owner seat (GetCardOwner &gt; 0) differs from the seat now
    /// holding them. Pieces with owner 0 are skipped and keep their earlier Steal value, and so do
    /// pieces sitting on their owner's seat.
    /// </summary>
    public void SetStealsOwners ()
    {
        Log("SetStealsOwners...");
        StringBuilder sb = new StringBuilder();
        for ( int i = 0 ; i < Seats.Length ; i++ ) {
            for ( int j = 0 ; j < Seats[ i ].MeldZone.MeldLineList.Count ; j++ ) {
                for ( int k = 0 ; k < Seats[ i ].MeldZone.MeldLineList[ j ].Pieces.Count ; k++ ) {
                    if ( Util.GetCardOwner ( Seats[ i ].MeldZone.MeldLineList[ j ].Pieces[ k ].PieceCode ) > 0 ) {
                        sb.Append("Piece: " + Util.LogCardNumberAndColor(Seats[i].MeldZone.MeldLineList[j].Pieces[k].PieceCode, true)
                            + " Owner " + Util.GetCardOwner(Seats[i].MeldZone.MeldLineList[j].Pieces[k].PieceCode) + " | ");

                        // The client's pieces lying on another seat become CLIENT. For example,
                        // with the client in seat 2, a piece owned by seat 2 on seat 3 is marked
                        // CLIENT.
                        if ( Util.GetCardOwner( Seats[i].MeldZone.MeldLineList[j].Pieces[k].PieceCode ) == Overlord.Instance.MatchData.ClientSeatIndex
                            && ( i + 1 ) != Overlord.Instance.MatchData.ClientSeatIndex) {
                            Seats[ i ].MeldZone.MeldLineList[ j ].Pieces[ k ].Steal = PieceScript.StealType.CLIENT;
                        }
                            
                        // Any other player's piece on the client's seat becomes OPPONENT. With the
                        // client in seat 2, a piece owned by seat 1 on seat 2 is marked OPPONENT.
                        if ( Util.GetCardOwner( Seats[i].MeldZone.MeldLineList[j].Pieces[k].PieceCode ) != Overlord.Instance.MatchData.ClientSeatIndex
                            && ( i + 1 ) == Overlord.Instance.MatchData.ClientSeatIndex) {
                            Seats[ i ].MeldZone.MeldLineList[ j ].Pieces[ k ].Steal = PieceScript.StealType.OPPONENT;
                        }
                            
                        // A non-client piece moved between two other seats is also marked
                        // OPPONENT, for example a piece owned by seat 3 on seat 1. A piece owned
                        // by seat 1 still on seat 1 matches none of the three rules.
                        if ( Util.GetCardOwner( Seats[i].MeldZone.MeldLineList[j].Pieces[k].PieceCode ) != Overlord.Instance.MatchData.ClientSeatIndex
                            && ( i + 1 ) != Util.GetCardOwner ( Seats[ i ].MeldZone.MeldLineList[ j ].Pieces[ k ].PieceCode ) ) {
                            Seats[ i ].MeldZone.MeldLineList[ j ].Pieces[ k ].Steal = PieceScript.StealType.OPPONENT;
                        }

                    }
                }
            }
        }
        Log(sb.ToString());
    }

    public void ResetAllSeats () {
        Log ( "Reset all player seats..." );
        bool otherPlayerFound = false;
        // Every seat loses its round display: melds, timer, points, pieces count, final points,
        // bet, discard, winner border and scale. RemainingPieces is set to −1 rather than 0.
        for ( int i = 0 ; i < Seats.Length ; i++ ) {
            Seats[ i ].MeldZone.Clear ();
            Seats[ i ].ResetTurnTimer ();
            Seats[ i ].SeatPoints = 0;
            Seats[ i ].RemainingPieces = -1;
            Seats[ i ].FinalPointsWindow.Hide ();
            Seats[ i ].UserBetS.Hide();
            Seats[ i ].HideDiscardPiece ();
            Seats[ i ].HideWinnerBorder ();
            Seats[ i ].ResetScale ();

            // Robot seats are reset fully, and then the checks below decide their visibility.
            if ( Seats[ i ].IsRobot )
                Seats[ i ].ResetHolder ( false );

            if ( Seats[ i ].UserProfile == null) {
                // Empty seats stay visible only while the client is standing, so they can be
                // clicked to sit down. They are hidden once the client is seated.
                if ( GameGUI.Instance.PlayerState == GameGUI.PlayerStates.SIT_UP ) {
                    Seats[ i ].Show ();
                } else {
                    Seats[ i ].Hide ();
                }
            } else if ( Seats[ i ].UserProfile.uid != LocalUserData.UserPublicProfile.uid ) {
                
                // Another player still seated when a cancelled game is reset gets their seat
                // cleared and hidden. Any such case is logged as an error after the loop.
                if ( GameGUI.Instance.PlayerState != GameGUI.PlayerStates.SIT_UP ) {
                    
                    if ( Overlord.Instance.MatchData.CurrentMatchEvent == MatchData.MatchEvents.GAME_CANCEL ) {
                        Util.Log ( "Player different from user found present on MATCH_EVENT - GAME_CANCEL - " + Seats[i].UserProfile.uid + " - " + Seats[i].UserProfile.username);
                        Seats[i].ResetHolder(false);
                        Seats[ i ].Hide ();
                        otherPlayerFound = true;
                    }
                }
            }
        }

        if ( otherPlayerFound ) {
            Util.LogError ( "Too many players present in room on GAME_CANCEL..." );
        }
    }

    private void OnPlayerExit ( object arg0 ) {
        var data = ( CMessageGameExitPlayer ) arg0;
        Util.Log ( "| Player Exiting index: " + data.index, Color.red );
        
        // The exit concerns the client's own seat. SitUpRequestSent shows that the client asked
        // for this change, so the player state decides where the client goes.
        if ( data.index == Overlord.Instance.MatchData.ClientSeatIndex ) {
            if ( Overlord.SitUpRequestSent ) {
            
                Util.Log ( "| On Player Exit Switch Status response...", Color.red );
                Overlord.SitUpRequestSent = false;
                switch ( GameGUI.Instance.PlayerState ) {
                    case GameGUI.PlayerStates.SIT_UP:
                        GameGUI.Instance.SetClientState ( GameGUI.ClientStates.EXIT );
                        break;
                    case GameGUI.PlayerStates.SIT_DOWN:
                        GameGUI.Instance.SetClientState ( GameGUI.ClientStates.SPECTATE );
                        break;
                    default:
                        // PlayerState values other than SIT_UP and SIT_DOWN throw here, and again
                        // in the other branch below.
                        throw new ArgumentOutOfRangeException ();
                }
            } else {
                // An exit the client did not request always takes the client out of the room.
                Util.Log ( "| Client user kicked out of the room because out of money...", Color.red );
                GameGUI.Instance.SetClientState ( GameGUI.ClientStates.EXIT );
            }
        } else {
            // A standing client keeps the emptied seat visible as a seat it could choose. A seated
            // client hides it. In both cases the seat is reset afterwards, using the message's
            // robot flag.
            switch ( GameGUI.Instance.PlayerState ) {
                    case GameGUI.PlayerStates.SIT_UP:
                        break;
                    case GameGUI.PlayerStates.SIT_DOWN:
                        GetSeatAt ( data.index ).Hide ();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException ();
                }
            // The name is logged before ResetHolder runs, while the seat still holds the leaving
            // player.
            Util.Log ( "| Player Exiting name: " + GetSeatAt ( data.index ).UserName, Color.red );
        
                GetSeatAt ( data.index ).ResetHolder ( data.is_robot );
        }
    }

    private void OnPlayerJoin ( object arg0 ) {
        // The event argument is ignored, and the newcomer is taken to be the last entry in
        // MatchData.Players. The list must hold at least one player, or index Count − 1 is −1 and
        // throws.
        OnPlayerJoin ( ( CPlayerS ) Overlord.Instance.MatchData.Players[ Overlord.Instance.MatchData.Players.Count - 1 ] );
    }

    private void OnPlayerJoin ( CPlayerS newPlayerData ) {
        // Runs first, so the same uid never shows in two seats. If the matching seat is the target
        // seat itself, it is cleared here and filled again below.
        CheckForExistingFakeProfile ( newPlayerData );
        GetSeatAt ( newPlayerData.screen_index ).UserBet = newPlayerData.money;
        GetSeatAt ( newPlayerData.screen_index ).UserProfile = newPlayerData.public_profile;
        GetSeatAt ( newPlayerData.screen_index ).CelIndex = newPlayerData.screen_index;
        GetSeatAt ( newPlayerData.screen_index ).IsCurrentlyPlaying = newPlayerData.is_active;
        GetSeatAt ( newPlayerData.screen_index ).Show ();
    }

    private void CheckForExistingFakeProfile ( CPlayerS newPlayerData ) {
        for ( int j = 0 ; j < Seats.Length ; j++ ) {
            // Every seat showing the new player's uid is emptied and reset with true, not just the
            // first one found.
            if ( Seats[ j ].UserProfile != null && ( Seats[ j ].UserProfile.uid == newPlayerData.public_profile.uid ) ) {
                Seats[ j ].UserProfile = null;
                Seats[ j ].ResetHolder ( true );
            }
        }
    }

    public void SetPlayersInSeats () {
        Util.Log("SetPlayersInSeats...");
        // Rebuilds seats from the full player list. Each listed player's seat is shown, and
        // HideHolders then hides every seat left with no profile that is not a robot.
        for ( int i = 0 ; i < Overlord.Instance.MatchData.Players.Count ; i++ ) {
            CPlayerS playerS = ( CPlayerS ) Overlord.Instance.MatchData.Players[ i ];

            // Inactive players keep whatever bet and playing flag their seat already had.
            if ( playerS.is_active ) {
                GetSeatAt ( playerS.screen_index ).UserBet = playerS.money;
                GetSeatAt ( playerS.screen_index ).IsCurrentlyPlaying = playerS.is_active;
            }
            
            if ( playerS.is_me == false ) {
                if ( playerS.public_profile != null ) {
                    GetSeatAt ( playerS.screen_index ).UserProfile = playerS.public_profile;
                } else {
                    // A non-local player without a public profile gets a reset seat (ResetHolder
                    // with true) instead of a profile.
                    GetSeatAt ( playerS.screen_index ).ResetHolder(true);
                }
            } else {
                // The local player's seat gets the shared LocalUserData profile object. That
                // reference is what UpdatePlayerHolder's identity check uses to recognise the
                // client seat, and it also sets ClientSeatIndex.
                GetSeatAt ( playerS.screen_index ).IsMe = true;
                GetSeatAt ( playerS.screen_index ).UserProfile = LocalUserData.UserPublicProfile;
                Overlord.Instance.MatchData.ClientSeatIndex = playerS.screen_index;
            }
            GetSeatAt ( playerS.screen_index ).Show ();
        }
        
        HideHolders();
    }

    public void HideHolders () {
        for ( int i = 0 ; i < Seats.Length ; i++ ) {
            if ( Seats[ i ].UserProfile == null && !Seats[ i ].IsRobot )
                Seats[ i ].Hide ();
        }
    }

    public UserHolder GetSeatAt ( int index ) {
        return Seats[ index - 1 ];
    }

    /// <summary>
    /// Takes a 1-based seat number. It only acts on occupied seats. The log message prints i − 1,
    /// which is the array position, not the seat number.
    /// </summary>
    public void UpdatePlayerHolder ( int i, long money ) {
        Log("UpdatePlayerHolder... player: " + GetSeatAt ( i ).UserName + " money: " + money);
        if ( GetSeatAt ( i ).UserProfile != null )
        {
            GetSeatAt ( i ).UserBet = money;

            GetSeatAt ( i ).IsCurrentlyPlaying = true;
        }
        else
        {
            Log ( "Update player holder for Seat " + ( i - 1 ) + " has user profile null" );
        }
    }

    public void UpdatePlayerHolder (int i, long totalMoney, long credit, int games) {
        Log("UpdatePlayerHolder player: " + GetSeatAt(i).UserName + " totalMoney: " + totalMoney + " credit: " + credit + " games: " + games);
        if ( GetSeatAt ( i ).UserProfile != null )
        {
            // Each chained assignment stores the same value in both the seat's own field and its
            // profile. For example, totalMoney 500 sets UserFunds and profile.money to 500.
            GetSeatAt(i).UserProfile.money = GetSeatAt(i).UserFunds = totalMoney;
            GetSeatAt(i).UserProfile.credit = GetSeatAt(i).UserCredit = credit;
            GetSeatAt(i).UserProfile.games = GetSeatAt(i).UserGames = games;
        }
        else
        {
            Log ( "Update player holder for Seat " + ( i - 1 ) + " has user profile null" );
        }
    }

    public void UpdatePlayerPoints (int newPoints, int currentPlayerIndex) {
        GetSeatAt ( currentPlayerIndex ).SeatPoints = newPoints;    
        Log("UpdatePlayerPoints... player: " + 
            currentPlayerIndex + " Has Points: "+ GetSeatAt(currentPlayerIndex).SeatPoints);
    }

    internal void UpdatePlayerHolder ( int i, long money, long credit, long record_credit, int wins, int exp_level, int points ) {
        Log ( "UpdatePlayerHolder player: " + GetSeatAt ( i ).UserName + " money: " + money + " credit: " + credit + " record_credit: " + record_credit + " wins: " + wins + " exp_level: " + exp_level + " points: " + points );
        if ( GetSeatAt ( i ).UserProfile != null )
        {
            // This is a reference comparison, so it is true only for the profile object assigned
            // from LocalUserData for the client's seat.
            if ( GetSeatAt (i).UserProfile == LocalUserData.UserPublicProfile ) {
                // The level comparison must come before exp_level is overwritten below. For
                // example, an old level of 4 and a new level of 5 queues a level-up for 5 on the
                // win screen, while an equal level queues nothing.
                if ( GetSeatAt ( i ).UserProfile.exp_level < exp_level ) {
                    GameGUI.Instance.WinScreen.SetLevelUpData ( exp_level );
                }
                
                
                // Only the client's own money is copied to LocalUserData. Other players' money
                // stays on their seats.
                LocalUserData.MoneyValue = money;
            }
            
            GetSeatAt(i).UserProfile.money = GetSeatAt(i).UserFunds = money;
            GetSeatAt(i).UserProfile.credit = GetSeatAt(i).UserCredit = credit;
            GetSeatAt(i).UserProfile.record_credit = record_credit;
            GetSeatAt(i).UserProfile.wins = wins;
            GetSeatAt(i).UserProfile.exp_level = exp_level;
            GetSeatAt(i).UserProfile.points = points;
        }
        else
        {
            Log ( "Update player holder for Seat " + ( i - 1 ) + " has user profile null" );
        }
    }

    public void StartTurnCountdown ( int turn ) {
        Log("Player " + turn + "'s turn");
        // Every timer is reset before one is started, so only one seat counts down. Turn is
        // 1-based, so turn 3 starts Seats[2]. A turn of 0 or above the seat count leaves all
        // timers stopped.
        for ( int i = 0 ; i < Seats.Length ; i++ ) {
            Seats[i].ResetTurnTimer();
            
            if ( i == turn - 1 ) {
                Seats[ i ].StartTurnTimer ();
            }
        }
    }

    public void AnimateOutSeats () {
        for ( int i = 0 ; i < Seats.Length ; i++ ) {
            Seats[i].AnimateOut();
        }
    }

    public void RemoveMeldLineFromSeat ( int index, MeldLine tempMeldLine ) {
        GetSeatAt ( index ).MeldZone.RemoveMeldLine ( tempMeldLine );
    }

    public void AnimateInSeats () {
        for ( int i = 0 ; i < Seats.Length ; i++ ) {
            Seats[i].AnimateReset();
        }
    }

    public void ShowFinalPoints () {
        for ( int i = 0 ; i < Seats.Length ; i++ ) {
            if ( Seats[ i ].UserProfile != null && Seats[i].IsCurrentlyPlaying ) {
                Seats[ i ].FinalPointsWindow.Show ();
            }
        }
    }

    public void AnimateWinner ( int index ) {
        GetSeatAt ( index ).AnimateWinner ();
    }

    private void SitClientPlayer ( object classsObj ) {
        SitClientPlayer ( ( CMessageSwitchSpect ) classsObj );
    }

    /// <summary>
    /// Sits the client in the given 1-based seat with the local profile and attaches that seat's
    /// timer listeners. It records the seat as ClientSeatIndex and moves the GUI to SIT_DOWN.
    /// MatchData must be non-null.
    /// </summary>
    public void SitClientPlayer ( CMessageSwitchSpect data ) {
        Log("Sit Client Player at: " + data.screen_index);
        GetSeatAt ( data.screen_index ).UserBet = data.money;
        GetSeatAt ( data.screen_index ).IsCurrentlyPlaying = data.is_active;
        GetSeatAt ( data.screen_index ).UserProfile = LocalUserData.UserPublicProfile;
        GetSeatAt ( data.screen_index ).AddTimerListeners ();
        Overlord.Instance.MatchData.ClientSeatIndex = data.screen_index;
        GameGUI.Instance.SetPlayerState ( GameGUI.PlayerStates.SIT_DOWN );
        Log ( "Player is currently playing: " + GetSeatAt ( data.screen_index ).IsCurrentlyPlaying );
    }

    public void ResetTurnCountdownTimers () {
        for ( int i = 0 ; i < Seats.Length ; i++ ) {
            Seats[i].ResetTurnTimer();
        }
    }

    public void UpdateOverallStakes ( long stake ) {
        for ( int i = 0 ; i < Seats.Length ; i++ ) {
            // Seats with a profile or a robot show the new stake, and empty seats keep their bet
            // display.
            if ( Seats[ i ].UserProfile != null || Seats[ i ].IsRobot ) {
                Seats[ i ].UserBetS.Bet = stake;
            }
        }
    }

    public void CleanAllSeats () {
        for ( int i = 0 ; i < Seats.Length ; i++ ) {
            // Converts the 0-based loop position to the 1-based number CleanSeat expects.
            CleanSeat(i + 1);
        }
    }

    public void UpdateUserItem ( CMessageItemSelect data ) {
        for ( int i = 0 ; i < Seats.Length ; i++ ) {
            // Only the seat at the message's 1-based number changes. That seat must have a
            // profile, or setting shop_icon throws.
            if ( i == data.screen_index - 1 )
            {
                Seats[ i ].UserProfile.shop_icon = data.shop_icon;
                // The item sprite is fetched from a URL and key both built from the shop icon
                // name, and written into the seat's item image.
                Seats[ i ].GetSprite ( DataValues.ITEM_URL + data.shop_icon, DataValues.ITEM_KEY + data.shop_icon, Seats[ i ].ItemImage );
            }
        }
    }

    public bool ConfirmClientUserIsPlaying () {
        // False when the client has no seat or no match data, because ClientUserSeat is then null.
        return ClientUserSeat != null && ClientUserSeat.IsCurrentlyPlaying;
    }

    public void UpdatePlayerRemainingPieces ( int remainingPieces, int index ) {
        GetSeatAt ( index ).RemainingPieces = remainingPieces;
        Log("UpdatePlayerRemainingPieces... player: " 
            + index + " Has remaining pieces: "+ GetSeatAt(index).RemainingPieces);
    }

    public Vector3 GetPersonalDiscardPieceHolderPosition ( int currentPlayerIndex ) {
        // Takes a 1-based seat number, the same as GetSeatAt.
        return Seats[ currentPlayerIndex - 1 ].SeatDiscard.GetPieceHolderPosition ();
    }
}
