/*
 * Tests the table extras (chat, user reports, leaving a table, items, achievements and bonuses)
 * and the tools (money cheat, screenshot, frame rate limit, log file, remote log post and push
 * notifications). Most tests start at a table through TestGame.EnterTable, push server messages,
 * tap the game UI and then check the sent requests, the web posts kept by EngineHost and the
 * balances in LocalUserData. BigEndian reads the width and height out of the screenshot's PNG
 * header.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model.rummyboard;
using UnityEngine;
using Xunit;

namespace Tests {
    /// <summary>Table extras (chat, report, leave, items and rewards) and the tools (cheats, screenshot, frame rate, logs, push).</summary>
    public class ExtrasTests {
        [Fact]
        public void ChatReceivesIntoWindowAndSeatBubbleAndSends() {
            TestGame.EnterTable();
            // The second seat belongs to uid 2001, the sender of the chat messages below.
            var chat = GameGUI.Instance.ChatScreen;
            var bob = GameGUI.Instance.SeatsManager.Seats[1];

            TestGame.Push("MSG_CHAT", new CMessageChat { uid = 2001, username = "Bob", raw_message = "good luck", message = "good luck" });
            TestGame.Frames(2);
            // With the chat window closed, the new message shows in the unread counter as "1" and
            // in that seat's bubble.
            Assert.Equal("1", chat.NewMessagesCounterDisplay.text);
            Assert.True(bob.ChatBubble.gameObject.activeSelf);
            Assert.Equal("good luck", bob.ChatBubble.MessageDisplay.text);

            TestGame.Tap(chat.Scene_ChatButton);
            TestGame.Frames(20);
            // Trim removes trailing whitespace the container may hold, and EndsWith skips the
            // coloured name markup before the sender's name.
            Assert.EndsWith(">Bob</color>: good luck", chat.ChatTextContainer.text.Trim());
            chat.InputField.text = "thanks";
            TestGame.Tap(chat.SendButton);
            Assert.Equal("thanks", ((CReqdataChat)TestGame.LastSent("REQ_CHAT").Data).text);
            // Sending must both record the text as the request's text and clear the input.
            Assert.Equal("", chat.InputField.text);

            // A message that arrives while the last bubble fades out stays shown; markup in it
            // shows as typed.
            TestGame.RunUntil(() => bob.ChatBubble.BackgroundImage.color.a < 1f);
            TestGame.Push("MSG_CHAT", new CMessageChat { uid = 2001, username = "Bob", raw_message = "<b>gg</b>", message = "<b>gg</b>" });
            TestGame.Frames(20);
            Assert.True(bob.ChatBubble.gameObject.activeSelf);
            // Each '<' is wrapped in TextMeshPro's noparse tag, so the markup shows as typed
            // instead of being applied; for example "<b>" becomes "<noparse><</noparse>b>".
            Assert.Equal("<noparse><</noparse>b>gg<noparse><</noparse>/b>", bob.ChatBubble.MessageDisplay.text);
            Assert.EndsWith(">Bob</color>: <noparse><</noparse>b>gg<noparse><</noparse>/b>", chat.ChatTextContainer.text.Trim());
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void ChatBanHidesTheChatButton() {
            TestGame.Start();
            MainMenuGUI.Instance.Login("1001", "1");
            TestGame.RunUntil(() => TestGame.Sent("LOGIN").Length > 0);
            var session = Messages.Session();
            // The ban is set in the session before the join, so the table is built with it already
            // in force.
            session.profile_private.banned = true;
            TestGame.Push("MSG_SESSION", session);
            TestGame.Push("MSG_GAME_JOIN", Messages.Join());
            TestGame.RunUntil(() => Overlord.IsGameScene() && Overlord.SceneLoaded);

            Assert.False(GameGUI.Instance.ChatScreen.Scene_ChatButton.gameObject.activeSelf);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void ReportUserPostsScreenshotAndTextToBackend() {
            TestGame.EnterTable();
            var gui = GameGUI.Instance;
            var report = gui.ReportUserScreen;

            // A tap on the second seat opens that player's profile, from which the report screen
            // opens.
            TestGame.Tap(gui.SeatsManager.Seats[1]);
            TestGame.Frames(20);
            TestGame.Tap(gui.ProfileScreen.ReportUserButton);
            TestGame.Frames(20);
            Assert.True(report.gameObject.activeSelf);
            TestGame.Tap(report.ScrollRect_Mobile);
            report.TextDisplay.text = "He insults everyone";
            TestGame.Tap(report.SubmitButton);
            TestGame.Frames(20);

            var post = EngineHost.WebPosts.Single(p => p.Key == DataValues.REPORT_USER_URL).Value;
            Assert.Equal("1001", post["uid"]);
            Assert.Equal("2001", post["uid_reported"]);
            Assert.Equal("3", post["room"]);
            Assert.Equal("He insults everyone", post["message"]);
            Assert.Equal("rummyboard", post["game"]);
            // The file field shows as "<N bytes, screenshot.png>"; the pattern demands a positive
            // N with no leading zero, so an empty screenshot fails.
            Assert.Matches("^<[1-9][0-9]* bytes, screenshot.png>$", post["file"]);
            // The report also has to show a confirmation message naming the reported player, then
            // close the report screen.
            Assert.Equal("Player Bob has been reported!", AndroidMessage.Shown.Last().Message);
            Assert.False(report.gameObject.activeSelf);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void ExitRoomAfterConfirmGoesBackToLobby() {
            TestGame.EnterTable();
            var gui = GameGUI.Instance;

            // At the table Escape opens the confirmation screen rather than leaving at once.
            EngineHost.PressKey(KeyCode.Escape);
            TestGame.Frames(20);
            Assert.True(gui.ConfirmSwitchStatusScreen.gameObject.activeSelf);
            TestGame.Tap(gui.ConfirmSwitchStatusScreen.YesConfirmButton);
            Assert.Single(TestGame.Sent("REQ_ROOM_EXIT"));
            TestGame.RunUntil(() => Overlord.IsLobbyScene() && Overlord.SceneLoaded);
            TestGame.Push("MSG_LOBBY_DISPLAY_MOBILE", Messages.Lobby(5, 24, 100, 0, 7, 3));
            TestGame.Frames(20);

            Assert.Equal(MainMenuGUI.UIState.LOBBY, MainMenuGUI.Instance.CurrentUiState);
            Assert.True(MainMenuGUI.Instance.LobbyScreen.gameObject.activeInHierarchy);
            // Leaving the table has to clear the match data in the Overlord.
            Assert.Null(Overlord.Instance.MatchData);

            // The next table works as the first did: the left table's listeners are gone.
            TestGame.Push("MSG_GAME_JOIN", Messages.Join());
            TestGame.RunUntil(() => Overlord.IsGameScene() && Overlord.SceneLoaded);
            TestGame.Push("MSG_CHAT", new CMessageChat { uid = 2001, username = "Bob", raw_message = "welcome back", message = "welcome back" });
            // The chat assertion runs with no frames after the push, so the message is handled as
            // it is pushed.
            Assert.EndsWith(": welcome back", GameGUI.Instance.ChatScreen.ChatTextContainer.text.Trim());
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void ItemsAchievementsAndRewardsReachTheSeats() {
            TestGame.EnterTable();
            var seats = GameGUI.Instance.SeatsManager.Seats;

            // The item selected at screen index 2 has to land on the second seat's profile.
            TestGame.Push("MSG_ITEM_SELECT", new CMessageItemSelect { screen_index = 2, item_id = 1, shop_icon = "hat.png", permanent = true });
            Assert.Equal("hat.png", seats[1].UserProfile.shop_icon);
            TestGame.Push("MSG_PURCHASE_SEE", new CMessagePurchaseSee { source_index = 2, target_indexes = new ArrayList { 1 },
                                                                        item = new CItemS { id = 2, icon_small = "cup.png", icon_big = "" } });
            // Forty frames let the purchase animation finish before the first seat's item image is
            // checked.
            TestGame.Frames(40);
            Assert.Equal("cup.png", seats[0].UserProfile.shop_icon);
            Assert.True(seats[0].ItemImage.gameObject.activeSelf);
            TestGame.Push("MSG_INGAME_CHEEV", new CMessageIngameCheev { uid = 2001, new_cheevz = new ArrayList { "W1" }, new_recent_cheevz = new ArrayList { "W1" } });
            Assert.Contains("W1", seats[1].UserProfile.achievements.Cast<object>());

            TestGame.Push("MSG_MONEY_BONUS", new CMessageMoneyBonus { money_bonus = 500, money_total = 10500 });
            // The wait ends once the pending bonus has been consumed, and only then is the total
            // checked.
            TestGame.RunUntil(() => LocalUserData.PendingMoney == null);
            Assert.Equal(10500, LocalUserData.MoneyValue);
            TestGame.Push("MSG_SYNEVO_BONUS", new CMessageSynevoBonus { synevo_bonus = 5, synevo_total = 55 });
            TestGame.RunUntil(() => LocalUserData.PendingSynevo == null);
            Assert.Equal(55, LocalUserData.SynevoValue);
            // The share message sets the balance to its money field directly; 12000 replaces 10500
            // here.
            TestGame.Push("MSG_INGAME_SHARE", new CMessageIngameShare { money = 12000, total_bonus = 1500, shares = new ArrayList() });
            Assert.Equal(12000, LocalUserData.MoneyValue);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void MoneyCheatAddsThenRemovesChips() {
            TestGame.EnterTable();
            // The cheat toggles: from the 10000 starting balance the first call gives 11000 and
            // the second returns to 10000. The waits allow for the balance to update later than
            // the call.
            var cheats = new Cheats();

            cheats.AddRemoveMoney();
            TestGame.RunUntil(() => LocalUserData.MoneyValue == 11000);
            cheats.AddRemoveMoney();
            TestGame.RunUntil(() => LocalUserData.MoneyValue == 10000);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void ScreenshotHasTheCanvasSize() {
            TestGame.EnterTable();
            byte[] shot = null;
            // The handler stores the PNG bytes the screenshot produces.
            HiResScreenShots.OnScreenShot += bytes => shot = bytes;

            Cheats.TakeScreenShot();
            TestGame.Frames(1);

            // In a PNG the 8-byte signature comes first, then the IHDR chunk's length and type, so
            // the width is the big-endian int at offset 16 and the height the one at offset 20.
            Assert.Equal((int)Overlord.CanvasWidth, BigEndian(shot, 16));
            Assert.Equal((int)Overlord.CanvasHeight, BigEndian(shot, 20));
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void FrameRateIdlesAt10AndRisesTo45OnTouch() {
            TestGame.Start();
            // With no touch the app idles at 10 frames per second.
            Assert.Equal(10, Application.targetFrameRate);

            TestGame.Tap(MainMenuGUI.Instance.LoginScreen);
            Assert.Equal(45, Application.targetFrameRate);
            // Sleeps just past the reset time, with 100 ms to spare; the one frame after it must
            // bring the rate back down to 10.
            System.Threading.Thread.Sleep((int)(DataValues.MAX_FRAME_RATE_RESET_TIME_SECONDS * 1000) + 100);
            TestGame.Frames(1);
            Assert.Equal(10, Application.targetFrameRate);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void LogBufferIsWrittenOnPauseAndSentToRemoteDebugLog() {
            TestGame.EnterTable();

            EngineHost.Pause(true);
            // Pausing has to write the log buffer to one file whose name carries the user name and
            // id; Single fails if none or several match.
            var file = Directory.GetFiles(EngineHost.DataPath, "LogOutput_Alice_1001_1_0_*").Single();
            Assert.Contains("SetPlayersInSeats...", File.ReadAllText(file));

            // The exception has to be sent to the remote debug log with its context in the Level
            // field and the log buffer in Message.
            Overlord.NotifyBugsnag(new Exception("piece lost"));
            TestGame.Frames(1);
            var post = EngineHost.WebPosts.Single(p => p.Key == "https://debug.gameserver.example/api/debuglog").Value;
            Assert.StartsWith("Exception context: piece lost name: Alice 1001 version: 1.0.", post["Level"]);
            Assert.Contains("SetPlayersInSeats...", post["Message"]);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void PushRegisteredAtStartAndTestPostsSent() {
            TestGame.Start();
            Assert.True(OneSignal.Registered);
            var cheats = new Cheats();

            // The first post goes out before any field is set and targets the default player id;
            // the second uses the typed user id and message.
            cheats.PostNotification();
            cheats.PushNotifUserID = "player-7";
            cheats.PushNotifMessage = "Your table is waiting";
            cheats.PostNotification();

            Assert.Equal(2, OneSignal.Posted.Count);
            Assert.Equal(new[] { OneSignal.StandInPlayerId }, OneSignal.Posted[0]["include_player_ids"]);
            Assert.Equal(new[] { "player-7" }, OneSignal.Posted[1]["include_player_ids"]);
            // The contents field holds the message keyed by language code, here "en".
            Assert.Equal("Your table is waiting", ((System.Collections.Generic.Dictionary<string, string>)OneSignal.Posted[1]["contents"])["en"]);
            TestGame.AssertNoErrors();
        }

        static int BigEndian(byte[] b, int at) {
            // Joins four bytes with the most significant first; for example 00 00 07 80 gives
            // 0x780 = 1920. The array must hold at least at + 4 bytes, or the indexing throws.
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }
    }
}
