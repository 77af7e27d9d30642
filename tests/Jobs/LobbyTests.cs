/*
 * Tests the lobby: what a session start stores, room updates and joins, leaderboards, the daily
 * and other bonuses, menu navigation, settings, language and the tutorial and rate prompt. Most
 * tests start the app and enter the lobby through TestGame.EnterLobby, some with a session from
 * Messages.Session changed for the case. They then push lobby messages, tap menu buttons and check
 * LocalUserData, the lobby widgets and the recorded requests. Tests with Relaunch write settings
 * in the first run and check them after the restart, and the helpers follow each tap or Escape
 * with twenty frames for the screen's slide.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model.rummyboard;
using I2.Loc;
using UnityEngine;
using Xunit;

namespace Tests {
    /// <summary>The lobby: session, rooms, leaderboards, bonuses, navigation, settings, language, tutorial.</summary>
    public class LobbyTests {
        /// <summary>
        /// Read on each access, so after Relaunch it points to the new lobby screen, which the
        /// settings test uses.
        /// </summary>
        static LobbyScreenUI Lobby { get { return MainMenuGUI.Instance.LobbyScreen; } }

        /// <summary>A tap on a lobby menu button, then the screen's slide.</summary>
        static void Open(ButtonScript.ButtonCallbacks type) {
            TestGame.Tap(TestGame.MenuButton(type));
            // The tests assume that twenty frames are enough for the slide to finish before screen
            // states are read.
            TestGame.Frames(20);
        }

        static void Escape() {
            EngineHost.PressKey(KeyCode.Escape);
            TestGame.Frames(20);
        }

        static string[] Names(Transform list) {
            // Passing true also counts entries under an inactive container; names come in
            // hierarchy order.
            return list.GetComponentsInChildren<LeaderboardEntry>(true).Select(e => e.UserNameDisplay.text).ToArray();
        }

        static GameObject Splash() {
            // The active flag of this child shows whether the reward splash is on screen.
            return Overlord.Instance.RewardAnimator.transform.Find("Container").gameObject;
        }

        [Fact]
        public void SessionStartStoresTheUserAndFillsTheRooms() {
            TestGame.Start();
            TestGame.EnterLobby();

            Assert.Equal("Alice", LocalUserData.UserPublicProfile.username);
            Assert.Equal(10000, LocalUserData.MoneyValue);
            Assert.Equal(50, LocalUserData.SynevoValue);
            Assert.Equal(2, LocalUserData.GameShop.Count);
            Assert.Equal(2, LocalUserData.LeaderboardsGeneral.Count);
            var room = Lobby.RoomsScreen.GetRoomWithIndex(2);
            Assert.Equal("Gold Table", room.NameDisplay.text);
            Assert.Equal("$100", room.BetDisplay.text);
            // The minimum cost is stake times ten: stake 100 gives "$1,000", the bound tested by
            // the join theory.
            Assert.Equal("$1,000", room.MinimumCostDisplay.text);
            Assert.True(Lobby.OffersManager.ContaineRectTransform.gameObject.activeSelf);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void GuestSessionHidesOffersAndTheDailyBonus() {
            TestGame.Start();
            // A session for a guest must hide the offers and the daily bonus and send no daily
            // bonus request.
            TestGame.EnterLobby(Messages.Session(-7));

            Assert.False(Lobby.OffersManager.ContaineRectTransform.gameObject.activeSelf);
            Assert.False(Lobby.DailyBonusManager.gameObject.activeSelf);
            Assert.Empty(TestGame.Sent("REQ_DAILY_BONUS"));
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void LobbyDisplayShowsPopulationsThenTheWelcomeTutorialAndRatePromptOnce() {
            TestGame.Start();
            TestGame.EnterLobby();

            Assert.Equal(MainMenuGUI.UIState.LOBBY, MainMenuGUI.Instance.CurrentUiState);
            Assert.True(Lobby.gameObject.activeSelf);
            Assert.False(MainMenuGUI.Instance.LoginScreen.gameObject.activeSelf);
            Assert.False(Overlord.Instance.LoadingScreen.Panel.activeSelf);
            Assert.Contains(">25</color>", Lobby.RoomsScreen.GetRoomWithIndex(1).PlayersDisplay.text);
            Assert.True(Lobby.TutorialScreen.gameObject.activeSelf);
            // The first lobby shows the welcome tutorial and the rate prompt exactly once.
            Assert.Single(AndroidRateUsPopUp.Shown);

            // The popup's answer was "remind me", and a day has not passed.
            TestGame.Relaunch();
            TestGame.EnterLobby();
            Assert.False(Lobby.TutorialScreen.gameObject.activeSelf);
            Assert.Empty(AndroidRateUsPopUp.Shown);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void BonusArrivingBeforeTheLobbyIsReplayedAtTheEndOfItsSequence() {
            TestGame.Start();
            MainMenuGUI.Instance.Login("1001", "1");
            TestGame.RunUntil(() => TestGame.Sent("LOGIN").Length > 0);
            TestGame.Push("MSG_SESSION", Messages.Session());
            // Arrives before the lobby display, so the bonus is held as pending instead of played
            // at once.
            TestGame.Push("MSG_MONEY_BONUS", new CMessageMoneyBonus { money_bonus = 500, money_total = 10500 });
            Assert.NotNull(LocalUserData.PendingMoney);

            TestGame.Push("MSG_LOBBY_DISPLAY_MOBILE", Messages.Lobby(5, 25, 100, 0, 7, 3));
            TestGame.RunUntil(() => MainMenuGUI.IsInit);
            // Once the menu is initialised, the held bonus plays with its amount in the splash.
            Assert.Equal("500", Overlord.Instance.RewardAnimator.TextObject.text);
            TestGame.RunUntil(() => LocalUserData.PendingMoney == null);
            Assert.Equal(10500, LocalUserData.MoneyValue);
            TestGame.AssertNoErrors();
        }

        [Theory]
        [InlineData(20, "#00ff00")]
        [InlineData(21, "#ffcf00")]
        [InlineData(100, "#df1c00")]
        public void RoomUpdateShowsTheFamilyCountInItsColour(int total, string colour) {
            TestGame.Start();
            TestGame.EnterLobby();

            TestGame.Push("MSG_LBY_UPD_ROOM", new CMessageLobbyUpdateRoom { id = 12, family = 4, players = 2, family_total = total });
            // The count is coloured by the family total: 20 shows green and 21 yellow, so the
            // colour changes between 20 and 21, and 100 shows red.
            Assert.Equal("<color=" + colour + ">" + total + "</color>/100", Lobby.RoomsScreen.GetRoomWithIndex(4).PlayersDisplay.text);
            // The family id, 4 here, indexes both the room widget and the stored room status.
            Assert.Equal(total, LocalUserData.RoomsStatus[4]);
            TestGame.AssertNoErrors();
        }

        [Theory]
        [InlineData(1000, true)]
        [InlineData(999, false)]
        public void JoiningARoomNeedsItsMinimumCost(long money, bool joins) {
            TestGame.Start();
            TestGame.EnterLobby(Messages.Session(money: money));

            Open(ButtonScript.ButtonCallbacks.ROOMS);
            // A balance of exactly 1000 is enough to join, while 999 sends no join and opens the
            // chips section of the shop instead.
            TestGame.Tap(Lobby.RoomsScreen.GetRoomWithIndex(2));   // stake 100 x tax 10
            TestGame.Frames(20);
            if (joins) {
                Assert.Equal(2, ((CReqdataQuickJoin)TestGame.LastSent("REQ_QUICK_JOIN").Data).family);
                Assert.Equal(MainMenuGUI.UIState.LOADING, MainMenuGUI.Instance.CurrentUiState);
            } else {
                Assert.Empty(TestGame.Sent("REQ_QUICK_JOIN"));
                var chips = Lobby.SynevoShopScreen.GetComponentsInChildren<SynevoShopSectionUI>(true)
                    .First(s => s.Section == SynevoShopScreenUI.SynevoShopSection.CHIPS);
                Assert.True(chips.gameObject.activeInHierarchy);
            }
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void QuickPlaySendsOneJoinForAnyFamily() {
            TestGame.Start();
            TestGame.EnterLobby();

            var quickPlay = TestGame.MenuButton(ButtonScript.ButtonCallbacks.QUICK_PLAY);
            TestGame.Tap(quickPlay);
            // The second tap must not send another join while the first is pending; family -1 asks
            // for any room.
            TestGame.Tap(quickPlay);
            var sent = TestGame.Sent("REQ_QUICK_JOIN");
            Assert.Single(sent);
            Assert.Equal(-1, ((CReqdataQuickJoin)sent[0].Data).family);
            Assert.Equal(MainMenuGUI.UIState.LOADING, MainMenuGUI.Instance.CurrentUiState);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void LeaderboardsListTopsWithTheUsersRowAndRefreshOnDemand() {
            TestGame.Start();
            TestGame.EnterLobby();

            Open(ButtonScript.ButtonCallbacks.LEADERBOARDS);
            var board = Lobby.LeaderboardsScreen;
            // Opening the leaderboards sends one on-demand request.
            Assert.Single(TestGame.Sent("REQ_LOBBYONDEMAND"));
            Assert.True(board.GeneralContainer.gameObject.activeSelf);
            Assert.False(board.MonthlyContainer.gameObject.activeSelf);
            Assert.Equal(new[] { "Bob", "Alice" }, Names(board.GeneralContainer));
            var own = board.MonthlyContainer.GetComponentsInChildren<LeaderboardEntry>(true).Last();
            Assert.Equal("Alice", own.UserNameDisplay.text);
            // The user's own row comes last in the monthly list, with its place as "6." and the
            // highlight background shown.
            Assert.Equal("6.", own.SpotDisplay.text);
            Assert.True(own.BackgroundImage.gameObject.activeSelf);

            TestGame.Tap(board.MonthlyButton);
            Assert.True(board.MonthlyContainer.gameObject.activeSelf);
            Assert.False(board.GeneralContainer.gameObject.activeSelf);
            TestGame.Push("MSG_LOBBYONDEMAND", new CMessageLeaderboardsOnDemand {
                leaderboards_general = new ArrayList { Messages.Leader(0, 2003, "Dan", 12000) },
                leaderboards_general_me = new ArrayList { Messages.Leader(4, 1001, "Alice", 8100) },
                leaderboards_monthly = new ArrayList { Messages.Leader(0, 1001, "Alice", 900) },
                leaderboards_monthly_me = new ArrayList { Messages.Leader(0, 1001, "Alice", 900) }
            });
            // The on-demand answer replaces both lists: the general list gets the new top plus the
            // user's row.
            Assert.Equal(new[] { "Dan", "Alice" }, Names(board.GeneralContainer));
            // The user is already in the monthly top, so the own row is not added a second time
            // and the list holds one name.
            Assert.Equal(new[] { "Alice" }, Names(board.MonthlyContainer));
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void DailyBonusIsClaimedCountedDownAndClaimedAgain() {
            TestGame.Start();
            TestGame.EnterLobby();
            // On the first launch the bonus is due, so entering the lobby claims it once.
            Assert.Single(TestGame.Sent("REQ_DAILY_BONUS"));   // due on the first launch

            var daily = Lobby.DailyBonusManager;
            TestGame.Push("MSG_DTIME", new CMessageDailyTimer { timer = 2000 });
            Assert.Equal(DataValues.STR_HEADER_DAILY_NEXT, daily.TitleDisplay.text);
            // The timer is in milliseconds: 2000 shows as "00:00:01", and the view stays hidden
            // until the countdown ends.
            Assert.Equal("00:00:01", daily.TimerDisplay.text);
            Assert.False(daily.DailyBonusView.gameObject.activeSelf);
            TestGame.RunUntil(() => daily.DailyBonusView.gameObject.activeSelf);
            Assert.Equal(DataValues.STR_HEADER_DAILY, daily.TitleDisplay.text);

            TestGame.Tap(daily.DailyBonusView);
            // Tapping the view claims again, counted as the second request, and hides the view.
            Assert.Equal(2, TestGame.Sent("REQ_DAILY_BONUS").Length);
            Assert.False(daily.DailyBonusView.gameObject.activeSelf);
            TestGame.Push("MSG_MONEY_BONUS", new CMessageMoneyBonus { money_bonus = 1000, money_total = 11000 });
            Assert.Equal(11000, LocalUserData.MoneyValue);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void DailyBonusNotYetDueIsNotClaimedOnTheNextLaunch() {
            TestGame.Start();
            TestGame.EnterLobby();
            // An hour in milliseconds: after the relaunch no claim goes out, and the display
            // starts at "00:59:", so the remaining time carried over and kept counting down.
            TestGame.Push("MSG_DTIME", new CMessageDailyTimer { timer = 3600 * 1000 });

            TestGame.Relaunch();
            TestGame.EnterLobby();
            Assert.Empty(TestGame.Sent("REQ_DAILY_BONUS"));
            Assert.StartsWith("00:59:", Lobby.DailyBonusManager.TimerDisplay.text);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void MoneyAndSynevoBonusesUpdateBalancesAndFlyToTheirButtons() {
            TestGame.Start();
            TestGame.EnterLobby();
            var splash = Overlord.Instance.RewardAnimator;

            TestGame.Push("MSG_MONEY_BONUS", new CMessageMoneyBonus { money_bonus = 500, money_total = 10500 });
            Assert.Equal(10500, LocalUserData.MoneyValue);
            // The formatted balance on the profile screen has to change together with the stored
            // value.
            Assert.Equal("$10,500", Lobby.ProfileScreen.ChilsValueDisplay[0].text);
            Assert.True(Splash().activeSelf);
            Assert.Equal("500", splash.TextObject.text);
            TestGame.RunUntil(() => LocalUserData.PendingMoney == null);
            Assert.False(Splash().activeSelf);

            TestGame.Push("MSG_SYNEVO_BONUS", new CMessageSynevoBonus { synevo_bonus = 5, synevo_total = 55 });
            Assert.Equal(55, LocalUserData.SynevoValue);
            Assert.Equal("55", Lobby.ProfileScreen.SynevoValueDisplay[0].text);
            // For a synevo bonus the splash switches to the synevo symbol.
            Assert.True(splash.CSymbol.IsSynevo);
            Assert.Equal("5", splash.TextObject.text);
            TestGame.RunUntil(() => LocalUserData.PendingSynevo == null);
            Assert.False(Splash().activeSelf);

            // A second bonus arriving while the first still flies plays to its end too.
            TestGame.Push("MSG_MONEY_BONUS", new CMessageMoneyBonus { money_bonus = 500, money_total = 11000 });
            TestGame.Frames(20);
            TestGame.Push("MSG_SYNEVO_BONUS", new CMessageSynevoBonus { synevo_bonus = 5, synevo_total = 60 });
            TestGame.RunUntil(() => LocalUserData.PendingMoney == null);
            // When the money bonus ends, the splash has to stay on for the synevo bonus that is
            // still queued.
            Assert.True(Splash().activeSelf);
            TestGame.RunUntil(() => LocalUserData.PendingSynevo == null);
            Assert.False(Splash().activeSelf);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void MenuButtonsTabsBackAndEscapeNavigateAndConfirmExitQuits() {
            TestGame.Start();
            TestGame.EnterLobby();

            Open(ButtonScript.ButtonCallbacks.SETTINGS);
            Assert.True(Lobby.SettingsScreen.gameObject.activeSelf);
            Assert.False(Lobby.TutorialScreen.gameObject.activeSelf);
            TestGame.Tap(Lobby.SettingsScreen.transform.Find("BackButton").gameObject);
            TestGame.Frames(20);
            Assert.False(Lobby.SettingsScreen.gameObject.activeSelf);

            Open(ButtonScript.ButtonCallbacks.PROFILE);
            var profile = Lobby.ProfileScreen;
            Assert.True(profile._statsSectionScreen.gameObject.activeSelf);
            TestGame.Tap(profile._itemsSectionScreen.AssignedButton);
            Assert.True(profile._itemsSectionScreen.gameObject.activeSelf);
            Assert.False(profile._statsSectionScreen.gameObject.activeSelf);
            // Escape closes the open profile screen; on the bare lobby a second Escape opens the
            // exit confirmation.
            Escape();
            Assert.False(profile.gameObject.activeSelf);

            var confirm = Lobby.ConfirmExitScreen;
            Escape();
            Assert.True(confirm.gameObject.activeSelf);
            TestGame.Tap(confirm.NoButton);
            TestGame.Frames(20);
            Assert.False(confirm.gameObject.activeSelf);
            Escape();
            TestGame.Tap(confirm.YesButton);
            Assert.True(EngineHost.QuitRequested);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void SettingsSwitchMusicSoundsAndVibrationsAndAreRestoredOnTheNextLaunch() {
            TestGame.Start();
            TestGame.EnterLobby();
            Open(ButtonScript.ButtonCallbacks.SETTINGS);
            var settings = Lobby.SettingsScreen;
            var audio = Overlord.Instance.AudioManager;
            // Default sliders are music off, sounds and vibrations on.
            Assert.Equal(0f, settings.MusicSlider.value);
            Assert.Equal(1f, settings.SoundSlider.value);
            Assert.Equal(1f, settings.VibrationsSlider.value);

            settings.MusicSlider.value = 1f;
            settings.SoundSlider.value = 0f;
            settings.VibrationsSlider.value = 0f;
            // Moving the sliders takes effect at once: the music plays at the maximum volume, the
            // effects go silent and vibrations turn off.
            Assert.True(audio.AudioSoundtrackSource.isPlaying);
            Assert.Equal(DataValues.MAX_VOLUME_ALLOWED, audio.AudioSoundtrackSource.volume);
            Assert.Equal(0f, audio.AudioEffectsSource.volume);
            Assert.False(Overlord.VibrationsToggle);

            TestGame.Relaunch();
            // The screen object is fetched again because the relaunch replaced it.
            settings = Lobby.SettingsScreen;
            Assert.Equal(1f, settings.MusicSlider.value);
            Assert.Equal(0f, settings.SoundSlider.value);
            Assert.Equal(0f, settings.VibrationsSlider.value);
            Assert.True(Overlord.MusicToggle);
            Assert.False(Overlord.SoundsToggle);
            Assert.False(Overlord.VibrationsToggle);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void LanguageButtonsAndDropdownSetSaveAndShowTheLanguage() {
            TestGame.Start();
            TestGame.EnterLobby();
            Open(ButtonScript.ButtonCallbacks.SETTINGS);
            var settings = Lobby.SettingsScreen;

            var romanian = settings.LanguageButtons.First(b => b.LanguageIso == DataValues.ROMANIAN_ISO);
            // The language button must switch the localisation, translate the menu labels and swap
            // the button sprites to show which language is active.
            TestGame.Tap(romanian);
            Assert.Equal("RO", LocalizationManager.CurrentLanguageCode);
            Assert.Equal("Camere", TestGame.MenuButton(ButtonScript.ButtonCallbacks.ROOMS).GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
            Assert.Same(Overlord.SpriteData.RomanianSprite_Active, romanian.ImageComponent.sprite);
            Assert.Same(Overlord.SpriteData.EnglishSprite_InActive, settings.LanguageButtons.First(b => b.LanguageIso == DataValues.ENGLISH_ISO).ImageComponent.sprite);

            var dropdown = settings.LanguageDropDown;
            // Setting the dropdown's value has to change the language just as a button does, with
            // the caption following.
            dropdown.value = dropdown.options.FindIndex(o => o.text == "German");
            Assert.Equal("DE", LocalizationManager.CurrentLanguageCode);
            Assert.Equal("German", dropdown.captionText.text);
            Open(ButtonScript.ButtonCallbacks.TUTORIAL);
            var page = Lobby.TutorialScreen.SubScreensContainer.content.GetComponentsInChildren<TutorialSubscreenView>()[0];
            Assert.Equal("Kombinationen", page.SubscreenTitleDisplay.text);

            TestGame.Relaunch();
            Assert.Equal("DE", LocalizationManager.CurrentLanguageCode);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void TutorialPagesShowTitleImageAndTextAndTurnWithNextAndPrevious() {
            TestGame.Start();
            TestGame.EnterLobby();   // the first lobby opens the tutorial at its welcome page

            var scroll = Lobby.TutorialScreen.SubScreensContainer;
            var pages = scroll.content.GetComponentsInChildren<TutorialSubscreenView>();
            Assert.Equal(new[] { "Welcome", "Combinations", "Melds", "Breaks", "Exchanges", "Points", "Steals", "Closing" },
                         pages.Select(p => p.SubscreenTitleDisplay.text));
            Assert.All(pages, p => Assert.NotNull(p.SubscreenImage.sprite));
            Assert.Equal("TutorialText_Melds", pages[2].TextsContainer.GetChild(0).name);

            TestGame.Tap(pages[0].NextSlideButton);
            TestGame.Tap(pages[1].NextSlideButton);
            TestGame.Tap(pages[2].PreviousSlideButton);
            // Next, next, previous lands on the second of eight pages, whose normalised position
            // is 1/7, about 0.1429; it is compared to four decimals.
            Assert.Equal(1f / 7, scroll.horizontalNormalizedPosition, 4);

            // Closing drops the welcome page; the tutorial button opens the rules alone.
            Escape();
            Open(ButtonScript.ButtonCallbacks.TUTORIAL);
            pages = scroll.content.GetComponentsInChildren<TutorialSubscreenView>();
            // With the welcome page gone, seven pages remain and the rules start at the first.
            Assert.Equal(7, pages.Length);
            Assert.Equal("Combinations", pages[0].SubscreenTitleDisplay.text);
            TestGame.AssertNoErrors();
        }

        [Theory]
        [InlineData(12, -1, 0, true)]   // never asked
        [InlineData(3, -1, 0, false)]   // not more games than the threshold
        [InlineData(12, 0, 0, false)]   // declined
        [InlineData(12, 2, 0, false)]   // rated
        [InlineData(12, 1, 2, true)]    // "remind me" two days ago
        public void RatePromptFollowsGamesPlayedAndTheLastAnswer(int games, int answer, int remindedDaysAgo, bool asked) {
            TestGame.Start();
            if (answer >= 0) {
                // Written after Start and before entering the lobby, so the prompt check sees
                // these values.
                PlayerPrefs.SetInt("_hasRatedApp", answer);
                // The reminder date is stored as a string in the current culture's format.
                PlayerPrefs.SetString("REMINDER_APP_KEY", DateTime.Now.AddDays(-remindedDaysAgo).ToString(CultureInfo.CurrentCulture));
                PlayerPrefs.Save();
            }
            var session = Messages.Session();
            session.profile_public.games = games;
            TestGame.EnterLobby(session);

            // The prompt must show exactly once when asked, and not at all otherwise.
            Assert.Equal(asked, AndroidRateUsPopUp.Shown.Count == 1);
            TestGame.AssertNoErrors();
        }
    }
}
