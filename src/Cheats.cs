/*
 * Developer actions that act directly on the running game: each public method reaches a singleton
 * such as Overlord, GameGUI, AdvancedConnector or MainMenuGUI and calls one operation on it, or
 * raises a locally built message, so that screens, animations and balances can be tried without
 * real play. The balance and system actions check Application.isPlaying first. Of the game-scene
 * actions, only PopulateDiscards and SetUItoWinScreen check that GameGUI.Instance exists. The only
 * state kept here is a call counter, which makes AddRemoveMoney alternate between adding and
 * subtracting, and two strings that hold a push notification until PostNotification sends it.
 */
using UnityEngine;
using System.Collections;
using System;
using com.renredex.goxlib.messages.rummyboard;
using System.Collections.Generic;
using DG.Tweening;
using RektTransform;

public class Cheats
{
    /// <summary>
    /// Counts AddRemoveMoney calls. Blah reads its parity to choose between add and subtract: the
    /// first call adds, the second subtracts, and so on. Nothing resets it, so the pattern
    /// continues for the life of the instance.
    /// </summary>
    int _addRemoveCalls = 0;
    /// <summary>
    /// Target user and text for PostNotification. Both start empty, and ResetNotificationData
    /// returns them to empty.
    /// </summary>
    string _pushNotifUserID = string.Empty;
    string _pushNotifMessage = string.Empty;

    public Cheats()
    {
    }
        
    #region NOTIFICATION    
    /// <summary>
    /// The setter stores the value with no validation, so whatever is assigned, empty included,
    /// reaches PostNotification unchanged.
    /// </summary>
    public string PushNotifUserID
    {
        get { return _pushNotifUserID; }
        set
        {
            _pushNotifUserID = value;
        }
    }


    public string PushNotifMessage
    {
        get { return _pushNotifMessage; }
        set
        {
            _pushNotifMessage = value;
        }
    }

    /// <summary>
    /// Sends whatever the two properties hold at call time. Nothing checks that they were set, so
    /// calling it before assigning them passes two empty strings.
    /// </summary>
    public void PostNotification()
    {
        Debug.Log("PostNotification");
        Overlord.Instance.PostPushNotication(PushNotifUserID, PushNotifMessage);
    }

    public void ResetNotificationData()
    {
        Debug.Log("ResetNotificationData");
        // Clears through the property setters rather than the fields. Both end as empty strings,
        // the same state as a new instance.
        PushNotifMessage = string.Empty;
        PushNotifUserID = string.Empty;
    }
    #endregion

    #region FYBER
    public void AnalyseFyber()
    {
    }
    #endregion

    #region Exceptions
    /// <summary>
    /// Always throws a NullReferenceException with a fixed message, even though nothing is null
    /// here.
    /// </summary>
    public static void Exception()
    {
        throw new NullReferenceException("TEST EXCEPTIONS");
    }
    #endregion

    /// <summary>
    /// Disconnects through the connector's Sfs object directly. SFS_Disconnect, in contrast, calls
    /// the connector's Logout.
    /// </summary>
    public static void Disconnect()
    {
        AdvancedConnector.Instance.Sfs.Disconnect();
    }

    public static void DebugTest()
    {
        UnityEngine.Debug.Log("aaa");
    }

    #region CLIENT_PIECES_POPULATE
    /// <summary>
    /// Instance wrapper around the static PopulateDiscard. It checks GameGUI.Instance first and
    /// logs instead of running when no game scene is loaded.
    /// </summary>
    public void PopulateDiscards()
    {
        if (GameGUI.Instance)
        {
            PopulateDiscard();
        }
        else
        {
            Debug.Log("Not in Game Scene. GameGui.Instance is null!");
        }
    }

    /// <summary>
    /// Fills the win screen from live data before switching to it. The level-up value is the user's
    /// current experience level plus one, so level 7 shows 8.
    /// </summary>
    public void SetUItoWinScreen()
    {
        if (GameGUI.Instance)
        {
            GameGUI.Instance.WinScreen.SetLevelUpData(LocalUserData.UserPublicProfile.exp_level + 1);
            // ClientSeatIndex is read as 1-based: a seat index of 1 reads Seats[0], and an index
            // of 2 reads Seats[1].
            GameGUI.Instance.WinScreen.SetWinnerData(GameGUI.Instance.SeatsManager.Seats[Overlord.Instance.MatchData.ClientSeatIndex - 1]);
            GameGUI.Instance.ChangeUIStateToWin();
        }
        else
        {
            Debug.Log("Not in Game Scene. GameGui.Instance is null!");
        }
    }
    #endregion

    #region Access
    /// <summary>
    /// Both protocol switches check Overlord.Instance and do nothing when it is absent.
    /// </summary>
    public void EnableHTTP()
    {
        if (Overlord.Instance)
        {
            Overlord.Instance.EnableHTTP();
        }
    }

    public void EnableHTTPS()
    {
        if (Overlord.Instance)
        {
            Overlord.Instance.EnableHTTPS();
        }
    }
    /// <summary>
    /// Sets the connector's UseAccessTablet flag to true. AccessSite sets the same flag back to
    /// false.
    /// </summary>
    public void AccessTablet()
    {
        if (Overlord.Instance)
        {
            Util.Log("Using Access Tablet...");
            Overlord.Instance.SfsConnector.UseAccessTablet = true;
        }
    }

    public void AccessSite()
    {
        if (Overlord.Instance)
        {
            Overlord.Instance.SfsConnector.UseAccessTablet = false; 
            Util.Log("Using ACCESS_FACEBOOK...");
        }
    }
    #endregion

    #region LOGIN
    /// <summary>
    /// Stops the fake loading progress before hiding the loading screen, then returns the main menu
    /// to its LOGIN state. There are no null checks on Overlord or MainMenuGUI.
    /// </summary>
    public void ReseLoading()
    {
        Overlord.Instance.LoadingScreen.StopFakeLoading();
        Overlord.Instance.LoadingScreen.Hide();
        MainMenuGUI.Instance.ChangeUIState(MainMenuGUI.UIState.LOGIN);
    } 
    #endregion


    #region GOOGLE PLAY
    /// <summary>
    /// Both Google actions forward straight to MobilePayments with no checks.
    /// </summary>
    public void ConnectGoogle()
    {
        MobilePayments.GoogleConnect();
    }

    public void DisconnectGoogle()
    {
        MobilePayments.GoogleDisconnect();
    }
    #endregion

    public void GetFacebookDeepLink()
    {
        Overlord.Instance.FacebookManager.FacebookGetAppLink();
    }

    /// <summary>
    /// Inverts a global flag on Util and logs the new value. Two calls restore the starting state.
    /// </summary>
    public void LogDictionaryTryCatchExceptions()
    {
        Util.LogDictionaryTryCatchExceptions = !Util.LogDictionaryTryCatchExceptions;
        Debug.Log("Util.LogDictionaryTryCatchExceptions: " + Util.LogDictionaryTryCatchExceptions);
    }

    #region FACEBOOK
    /// <summary>
    /// Both Facebook actions forward to the FacebookManager on Overlord with no null checks.
    /// </summary>
    public void FacebookAppRequest()
    {   
        Overlord.Instance.FacebookManager.InviteFriends();
    }

    public void FacebookAppInvite()
    {

        Overlord.Instance.FacebookManager.TestAppInvite();
    }

    /// <summary>
    /// Runs Blah on Overlord because this class is not a MonoBehaviour and cannot start coroutines
    /// itself. Each call then adds or subtracts after a half-second delay.
    /// </summary>
    public void AddRemoveMoney()
    {
        Overlord.Instance.StartCoroutine(Blah());
    }
    #endregion

    #region APPODEAL
    public void RequestRewardVideo()
    {
    }

    public void RequestInterstitialAd()
    {
    }

    public void RequestOfferWall()
    {
    }

    public void ShowRewardVideo()
    {
    }

    public void ShowOfferWall()
    {
    }

    public void ShowInterstitial()
    {
    }
    #endregion

    #region SMS PURCHASE
    /// <summary>
    /// Passes a fixed placeholder text as the SMS body to the purchase flow.
    /// </summary>
    public void PayWithSMS()
    {
        SMSPayments.Instance.Purchase("This is a Test String Phrase to populate SMS body");
    }

    #endregion

    /// <summary>
    /// Increments before the wait, so the branch is fixed at call time: the first call sees 1 (odd)
    /// and adds, and the second sees 2 (even) and subtracts. Two calls inside the same half second
    /// both count, and each applies its own branch once its own delay ends.
    /// </summary>
    public IEnumerator Blah()
    {
        _addRemoveCalls++;
        yield return new WaitForSeconds(.5f);
        if (_addRemoveCalls % 2 != 0)
        {
            AddMoneyChips();
        }
        else
        {
            SubtractMoneyChips();
        }
    }

    /// <summary>
    /// The isPlaying check here, and in the actions that follow, makes each one do nothing outside
    /// play mode.
    /// </summary>
    public static void ResizeUI()
    {
        if (UnityEngine.Application.isPlaying)
        {
            Overlord.Instance.ResizeUI();
        }
    }

    public static void FullScreen()
    {
        if (UnityEngine.Application.isPlaying)
        {
            // Inverts Unity's full-screen flag, so repeated calls switch back and forth.
            Screen.fullScreen = !Screen.fullScreen;
        }
    }

    public static void RequestDailyTimer()
    {
        if (UnityEngine.Application.isPlaying)
        {
            // Passes null as the request's single argument.
            Overlord.Instance.SendRequestDailyBonus(null);
        }
    }

    public static void TakeScreenShot()
    {
        if (UnityEngine.Application.isPlaying)
        {
            Overlord.Instance.TakeScreenShot();
        }
    }

    public static void Logout()
    {
        if (UnityEngine.Application.isPlaying)
        {
            // Logs out by dispatching the logout event with the ON_DEMAND type rather than calling
            // the connector, so listeners of that event run.
            LocalEventDispatcher.DispatchEvent_UserLogout(Overlord.LogoutType.ON_DEMAND);
        }
    }

    /// <summary>
    /// Builds a CMessageMoneyBonus and raises it through SFSEventManager under MSG_MONEY_BONUS, so
    /// local listeners of that event receive it. The total comes from the local balance: a balance
    /// of 5000 gives bonus 1000 and total 6000.
    /// </summary>
    public static void AddMoneyChips()
    {
        Util.Log("AddMoneyChips Application.isPlaying: " + UnityEngine.Application.isPlaying);

        if (UnityEngine.Application.isPlaying)
        {
            var _msg = new CMessageMoneyBonus();
            _msg.money_bonus = 1000;
            _msg.money_total = LocalUserData.MoneyValue + 1000;
            SFSEventManager.TriggerEvent("MSG_MONEY_BONUS", _msg);
        }
    }

    public void SFS_Disconnect()
    {
        AdvancedConnector.Instance.Logout();
    }

    /// <summary>
    /// Mirror of AddMoneyChips with -1000. No floor is applied, so a balance of 400 produces a
    /// total of -600.
    /// </summary>
    public static void SubtractMoneyChips()
    {
        if (UnityEngine.Application.isPlaying)
        {
            var _msg = new CMessageMoneyBonus();
            _msg.money_bonus = -1000;
            _msg.money_total = LocalUserData.MoneyValue - 1000;
            SFSEventManager.TriggerEvent("MSG_MONEY_BONUS", _msg);
        }
    }

    /// <summary>
    /// Same pattern as the chip bonus, using the Synevo message and steps of 100.
    /// </summary>
    public static void AddMoneySynevo()
    {
        Util.Log("AddMoneySynevo Application.isPlaying: " + UnityEngine.Application.isPlaying);

        if (UnityEngine.Application.isPlaying)
        {
            var _msg = new CMessageSynevoBonus();
            _msg.synevo_bonus = 100;
            _msg.synevo_total = LocalUserData.SynevoValue + 100;
            SFSEventManager.TriggerEvent("MSG_SYNEVO_BONUS", _msg);
        }
    }

    /// <summary>
    /// Like SubtractMoneyChips but for Synevo, in steps of 100. A balance of 50 yields a total of
    /// -50.
    /// </summary>
    public static void SubtractMoneySynevo()
    {
        if (UnityEngine.Application.isPlaying)
        {
            var _msg = new CMessageSynevoBonus();
            _msg.synevo_bonus = -100;
            _msg.synevo_total = LocalUserData.SynevoValue - 100;
            SFSEventManager.TriggerEvent("MSG_SYNEVO_BONUS", _msg);
        }
    }

    /// <summary>
    /// Deletes every PlayerPrefs key. PlayerPrefsReset below does the same from an instance.
    /// </summary>
    public static void PlayerPrefs_Reset()
    {
        UnityEngine.PlayerPrefs.DeleteAll();
    }


    public void PlayerPrefsReset()
    {
        UnityEngine.PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Adds a piece with code 88 to the client board and animates it from the stacked pile toward
    /// the first board row. The start point is the pile position shifted by half the piece's width
    /// and height, so a 100 by 140 piece starts 50 left and 70 below it. The first delegate hides
    /// the piece and the third shows it; null is passed for the middle callback. When each one runs
    /// is decided by StartAnimateDiscard.
    /// </summary>
    public static void TestPickUpAnimation()
    {
        var _pieceActive = GameGUI.Instance.AddPieceToClientBoard(88);

        AnimationManager.Instance.StartAnimateDiscard(_pieceActive,
            _pieceActive.RectTransform.localScale,

            GameGUI.Instance.TableManager.StackedCardsPileZone.transform.position +
            new Vector3(-_pieceActive.RectTransform.GetWidth() / 2, -_pieceActive.RectTransform.GetHeight() / 2),

            GameGUI.Instance.GetBoardRowAt(0).Content.position, delegate {
                _pieceActive.Hide();
                return;
            }, null,
           delegate
           {
               _pieceActive.Show();
               return;
           });
    }

    /// <summary>
    /// Three win-screen variants follow: level-up plus winner, winner only, and level-up only. Each
    /// uses fixed values (seat 0 and level 5) rather than match data.
    /// </summary>
    public static void WinWithLevelUp()
    {
        GameGUI.Instance.WinScreen.SetLevelUpData(5);
        GameGUI.Instance.WinScreen.SetWinnerData(GameGUI.Instance.SeatsManager.Seats[0]);
        GameGUI.Instance.ChangeUIStateToWin();
    }

    public static void WinWithoutLevelUp()
    {
        GameGUI.Instance.WinScreen.SetWinnerData(GameGUI.Instance.SeatsManager.Seats[0]);
        GameGUI.Instance.ChangeUIStateToWin();
    }

    public static void OnlyLevelUp()
    {
        GameGUI.Instance.WinScreen.SetLevelUpData(5);
        GameGUI.Instance.ChangeUIStateToWin();
    }

    public static void DoPiecesRestack()
    {
        GameGUI.Instance.RestackCardsPile();
    }

    /// <summary>
    /// Sets only the local chat-ban flag; nothing else is called here.
    /// </summary>
    public static void BanUser()
    {
        LocalUserData.IsChatBanned = true;
    }

    /// <summary>
    /// Builds a fixed hand on board row 0 with codes 4, 5, 6, 26, 39, 65 and 106, in that order.
    /// The piece with code 26 is also stored as GameGUI's BreakPrimaryPiece before it is added. The
    /// last three pieces have WasBroken set to false explicitly.
    /// </summary>
    public static void AddTestPieces()
    {
        for (int i = 0; i < 3; i++)
        {
            var _pieceGO = UnityEngine.GameObject.Instantiate(Overlord.PrefabData.PiecePrefab);
            _pieceGO.GetComponent<PieceScript>().PieceCode = i + 4;
            GameGUI.Instance.BoardManager.AddPieceToBoard(_pieceGO.GetComponent<PieceScript>(), 0);
        }

        var _pieceGO2 = UnityEngine.GameObject.Instantiate(Overlord.PrefabData.PiecePrefab);
        _pieceGO2.GetComponent<PieceScript>().PieceCode = 26;
        GameGUI.Instance.BreakPrimaryPiece = _pieceGO2.GetComponent<PieceScript>();
        GameGUI.Instance.BoardManager.AddPieceToBoard(_pieceGO2.GetComponent<PieceScript>(), 0);


        var _pieceGO3 = UnityEngine.GameObject.Instantiate(Overlord.PrefabData.PiecePrefab);
        _pieceGO3.GetComponent<PieceScript>().PieceCode = 39;
        _pieceGO3.GetComponent<PieceScript>().WasBroken = false;
        GameGUI.Instance.BoardManager.AddPieceToBoard(_pieceGO3.GetComponent<PieceScript>(), 0);

        var _pieceGO4 = UnityEngine.GameObject.Instantiate(Overlord.PrefabData.PiecePrefab);
        _pieceGO4.GetComponent<PieceScript>().PieceCode = 65;
        _pieceGO4.GetComponent<PieceScript>().WasBroken = false;
        GameGUI.Instance.BoardManager.AddPieceToBoard(_pieceGO4.GetComponent<PieceScript>(), 0);

        var _pieceGO5 = UnityEngine.GameObject.Instantiate(Overlord.PrefabData.PiecePrefab);
        _pieceGO5.GetComponent<PieceScript>().PieceCode = 106;
        _pieceGO5.GetComponent<PieceScript>().WasBroken = false;
        GameGUI.Instance.BoardManager.AddPieceToBoard(_pieceGO5.GetComponent<PieceScript>(), 0);
    }

    private static BoardRow GetBoardRow(int i)
    {
        return GameGUI.Instance.GetBoardRowAt(0);
    }

    /// <summary>
    /// Adds codes 105 and 106, then 13 down to 1, all to row 0, so the row gains 15 pieces in that
    /// order.
    /// </summary>
    public static void AddTestPiecesRedColor()
    {
        var _pieceGO3 = UnityEngine.GameObject.Instantiate(Overlord.PrefabData.PiecePrefab);
        _pieceGO3.GetComponent<PieceScript>().PieceCode = 105;
        _pieceGO3.GetComponent<PieceScript>().WasBroken = false;
        GameGUI.Instance.BoardManager.AddPieceToBoard(_pieceGO3.GetComponent<PieceScript>(), 0);

        var _pieceGO4 = UnityEngine.GameObject.Instantiate(Overlord.PrefabData.PiecePrefab);
        _pieceGO4.GetComponent<PieceScript>().PieceCode = 106;
        _pieceGO4.GetComponent<PieceScript>().WasBroken = false;
        GameGUI.Instance.BoardManager.AddPieceToBoard(_pieceGO4.GetComponent<PieceScript>(), 0);


        for (int i = 13; i >= 1; i--)
        {
            var _pieceGO = UnityEngine.GameObject.Instantiate(Overlord.PrefabData.PiecePrefab);
            _pieceGO.GetComponent<PieceScript>().PieceCode = i;
            GameGUI.Instance.BoardManager.AddPieceToBoard(_pieceGO.GetComponent<PieceScript>(), 0);
        }


     }

    /// <summary>
    /// Resets the client first so that the three new pieces (codes 4, 5 and 6) are added to a fresh
    /// board. It then calls SwapExchangePiece with the pairs (4, 26), (5, 39) and (6, 65).
    /// </summary>
    public static void SwapTest1()
    {
        GameGUI.Instance.ResetClientToStartGameData();

        for (int i = 0; i < 3; i++)
        {
            var _pieceGO = UnityEngine.GameObject.Instantiate(Overlord.PrefabData.PiecePrefab);
            _pieceGO.GetComponent<PieceScript>().PieceCode = i + 4;
            GameGUI.Instance.BoardManager.AddPieceToBoard(_pieceGO.GetComponent<PieceScript>(), 0);
        }

        GameGUI.Instance.SwapExchangePiece(4, 26);
        GameGUI.Instance.SwapExchangePiece(5, 39);
        GameGUI.Instance.SwapExchangePiece(6, 65);
    }


    public static void SwapTest2()
    {

    }

    public static void ExitRoom()
    {
        Overlord.Instance.ExitRoom();
    }

    public static void StartUserBetsAnimation()
    {
        GameGUI.Instance.StartUserBetsAnimation();
    }

    public static void ReadyBoardForMelding()
    {
        GameGUI.Instance.ReadyBoardForMelding();
    }

    /// <summary>
    /// Walks every piece in every board row, detaching its meld click handler and resetting its
    /// color. Empty rows are skipped by the inner loop bound.
    /// </summary>
    public static void UnColorPieces()
    {
        for(int i = 0; i < GameGUI.Instance.BoardManager.BoardRows.Count; i++)
        {
            for(int j = 0; j < GameGUI.Instance.BoardManager.BoardRows[i].PieceList.Count; j++)
            {
                GameGUI.Instance.BoardManager.BoardRows[i].PieceList[j].OnMeldClick = null;
                GameGUI.Instance.BoardManager.BoardRows[i].PieceList[j].ResetColorPiece();
            }
        }
    }

    public static void ResetClientToStartGameData()
    {
        GameGUI.Instance.ResetClientToStartGameData();
    }

    public static void ExpandBoard()
    {
        GameGUI.Instance.ExpandBoard();
    }

    public static void ShrinkBoard()
    {
        GameGUI.Instance.ShrinkBoard();
    }

    /// <summary>
    /// Replaces the winners list with seat 1 alone, then asks GameGUI to refresh from it.
    /// </summary>
    public static void TestWinnerAnimation()
    {
        Overlord.Instance.MatchData.Winners = new System.Collections.ArrayList();
        Overlord.Instance.MatchData.Winners.Add(1);
        GameGUI.Instance.UpdateWinnersData();
    }

    /// <summary>
    /// Sets two winners, shows the bet sum and tweens it over 0.5 seconds to the canvas x position
    /// and one bet-sum height above the canvas y position. SplitForNoOfWinners is called only when
    /// the tween completes, so the split reads the winners set here. TestSplitBetAnim below is
    /// identical except that it sets one winner.
    /// </summary>
    public static void TestMultipleSplitBetAnim()
    {
        Util.Log("Multiple Winner");
        Overlord.Instance.MatchData.Winners = new System.Collections.ArrayList();
        Overlord.Instance.MatchData.Winners.Add(1);
        Overlord.Instance.MatchData.Winners.Add(2);

        GameGUI.Instance.TableManager.BetSum.Show();
        GameGUI.Instance.TableManager.BetSum.RectTransform.DOMove(new Vector2(Overlord.Instance.MainGameCanvas.transform.position.x,
            Overlord.Instance.MainGameCanvas.transform.position.y + (GameGUI.Instance.TableManager.BetSum.RectTransform.GetHeight())), .5f).OnComplete(
            delegate
            {
                Util.Log("OnComplete");
                GameGUI.Instance.SplitForNoOfWinners();
                return;
            }
        );
    }

    public static void TestSplitBetAnim()
    {
        Util.Log("Single Winner");
        Overlord.Instance.MatchData.Winners = new System.Collections.ArrayList();
        Overlord.Instance.MatchData.Winners.Add(1);

        GameGUI.Instance.TableManager.BetSum.Show();
        GameGUI.Instance.TableManager.BetSum.RectTransform.DOMove(new Vector2(Overlord.Instance.MainGameCanvas.transform.position.x,
            Overlord.Instance.MainGameCanvas.transform.position.y + (GameGUI.Instance.TableManager.BetSum.RectTransform.GetHeight())), .5f).OnComplete(
            delegate 
            {
                Util.Log("OnComplete");
                GameGUI.Instance.SplitForNoOfWinners();
                return;
            }
        );
    }

    /// <summary>
    /// Fills seat 0's meld zone with code 1, code 2 and nine copies of code 3. It then enables
    /// raycasts on the returned object's image and adds the test hand.
    /// </summary>
    public static void PopulateMeldZone() {

        ArrayList _codes = new ArrayList();
        _codes.Add(1);

        _codes.Add(2);

        _codes.Add(3);
        _codes.Add(3);
        _codes.Add(3);
        _codes.Add(3);
        _codes.Add(3);
        _codes.Add(3);
        _codes.Add(3);
        _codes.Add(3);
        _codes.Add(3);


        GameGUI.Instance.SeatsManager.Seats[0].MeldZone.PopulateMeldZone(_codes).ImageComponent.raycastTarget = true;
        AddTestPieces();
    }

    /// <summary>
    /// Sets up a draw-phase game state locally. It resets the client, shows the discard zone filled
    /// with codes 1 to 20, forces the DRAW game state and the PLAY client state, and marks the
    /// client as having melded. It then adds the test hand and shows the pile and trump zones.
    /// </summary>
    public static void PopulateDiscard()
    {
        ResetClientToStartGameData();
        GameGUI.Instance.TableManager.DiscardsZone.Show();

        for (int i = 0; i < 20; i++)
        {
            var _currentPiece = UnityEngine.GameObject.Instantiate(Overlord.PrefabData.PiecePrefab).GetComponent<PieceScript>();
            _currentPiece.PieceCode = i+1;
            GameGUI.Instance.TableManager.DiscardsZone.AddPiece(_currentPiece);
        }

        GameGUI.Instance.CurrentInGameState = InGameStateHandler.InGameState.DRAW;
        GameGUI.Instance.ClientState = GameGUI.ClientStates.PLAY;

        Overlord.Instance.MatchData.ClientHasSuccessfulMelds = true;
        // Chained assignment: ClientSeatIndex gets 1, and CurrentPlayerIndex gets that same value,
        // so it is the client's turn.
        Overlord.Instance.MatchData.CurrentPlayerIndex = Overlord.Instance.MatchData.ClientSeatIndex = 1;

        AddTestPieces();

        GameGUI.Instance.TableManager.StackedCardsPileZone.Show();
        GameGUI.Instance.TableManager.TrumpZone.Show();
    }
    #region TUTORIAL WINDOW
    public static void TutorialWindow()
    {
        MainMenuGUI.Instance.LobbyScreen.ChangeLobbyStateToTutorial();
    }
    #endregion

    public static void CreateNotification()
    {
        SharesNotificationController.Instance.CreateNotification();
    }
    
    public static void AddActionToMainMenu()
    {
    }

    public static void PlayActionOnMainMenu()
    {
    }

    /// <summary>
    /// Sets the static ads flag to true; nothing in this class sets it back.
    /// </summary>
    public static void EnableAds()
    {
        Overlord.OverlordData.ENABLE_ADS = true;
    }
}
