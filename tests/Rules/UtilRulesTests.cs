/*
 * Checks Util's number formatting against literal strings, and checks how server error messages
 * are routed in a running test game. The routing theory logs in and registers listeners for the
 * error code and for the undo and back-to-login events. It then pushes an error message and reads
 * which events fired, the room join flag and what the lock screen shows.
 */
using System.Collections.Generic;
using com.renredex.goxlib.messages;
using Xunit;

namespace Tests {
    /// <summary>Number formatting (balances, bets, leaderboards, timers) and where a server error is routed.</summary>
    public class UtilRulesTests {
        [Theory]
        [InlineData(999, "999")]
        [InlineData(1234567, "1,234,567")]
        public void CommaSplitGroupsThousands(long value, string shown) {
            // The long, int and float overloads must format the same value the same way.
            Assert.Equal(shown, Util.NumeralCommaSplit(value));
            Assert.Equal(shown, Util.NumeralCommaSplit((int)value));
            Assert.Equal(shown, Util.NumeralCommaSplit((float)value));
        }

        [Theory]
        [InlineData(999, "999", "999")]
        [InlineData(1000, "1 K", "1000")]
        [InlineData(1234, "1.234 K", "1.23 K")]
        [InlineData(2500000, "2.5 M", "2.5 M")]
        [InlineData(3000000001, "3 B", "3 B")]
        public void SubstitutionAbbreviatesLargeNumbers(long rating, string shown, string shownRounded) {
            // By default, 1234 keeps three decimals as 1.234 K. With 2 digits, 1234 becomes 1.23 K
            // while 1000 stays 1000, and 3000000001 still shows as 3 B.
            Assert.Equal(shown, Util.NumeralSubstitution(rating));
            Assert.Equal(shownRounded, Util.NumeralSubstitution(rating, 2));
        }

        [Theory]
        [InlineData(9, "09")]
        [InlineData(10, "10")]
        public void TimerPartsHaveTwoDigits(float value, string shown) {
            // Pads a single digit with a leading zero, so 9 becomes 09 and 10 is unchanged.
            Assert.Equal(shown, Util.AddZeroIfSmallerThanTen(value));
        }

        /// <summary>
        /// Every error is raised under its own code; game errors EG00-EG17 undo the turn's moves,
        /// E007 and E011 free the pending room join, EC00 goes back to login, and only the login and
        /// Facebook errors show their extra text.
        /// </summary>
        [Theory]
        [InlineData("EG00", "undo")]
        [InlineData("EG18", "")]
        [InlineData("E007", "join")]
        [InlineData("E012", "")]
        [InlineData("EC00", "login")]
        [InlineData("FB_ERR_LOGIN", "extra")]
        [InlineData("E003", "")]
        public void ServerErrorsAreRoutedByCode(string code, string route) {
            TestGame.Start();
            MainMenuGUI.Instance.Login("1001", "1");
            // Steps the game until the LOGIN request has gone out, so the error arrives after a
            // login attempt.
            TestGame.RunUntil(() => TestGame.Sent("LOGIN").Length > 0);
            // Set beforehand so the assertion below can see whether the error cleared it.
            MainMenuGUI.Instance.RequestedRoomJoin = true;
            var raised = new List<string>();
            foreach (var name in new[] { code, EventManager.UNDO_ACTIONS, EventManager.MENU_TO_LOGIN }) {
                EventManager.AddEventListener(name, arg => raised.Add(name));
            }

            // The behavior and extraText are the same for every row, so only the code decides the
            // route.
            TestGame.Push("MSG_ERROR", new QMessageError { behavior = "EN", type = code, extraText = "no network" });

            Assert.Contains(code, raised);
            Assert.Equal(route == "undo", raised.Contains(EventManager.UNDO_ACTIONS));
            Assert.Equal(route == "login", raised.Contains(EventManager.MENU_TO_LOGIN));
            // Only the join route clears the flag, and every other code leaves it set.
            Assert.Equal(route != "join", MainMenuGUI.Instance.RequestedRoomJoin);
            // For the extra route, the error's extra text appears after a newline at the end of
            // the lock screen message.
            Assert.Equal(route == "extra", MainMenuGUI.Instance.LockScreen.MessageDisplay.text.EndsWith("\nno network"));
            TestGame.AssertNoErrors();
        }
    }
}
