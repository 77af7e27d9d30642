/*
 * Plays the start of a table hand against pushed server messages. Each test enters the game scene
 * through TestGame.EnterTable, usually with a Messages.Join reply edited for the case. It then
 * pushes in-game messages and checks the seats, piles, board and client states. Hand, Trump and
 * the helpers are shared: DealToBobThenAliceDraws deals with Bob first and replays his discards,
 * Discards reads the discard zone, and Seat looks seats up by index. Requests are checked with
 * TestGame.Sent and LastSent, and each test ends with TestGame.AssertNoErrors.
 */
using System.Collections;
using System.Linq;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model.rummyboard;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests {
    /// <summary>The table's start: join and seats, sitting and standing, the countdown, the deal, doubles, trump, drawing.</summary>
    public class TableTests {
        // Alice's hand: red 1-3 and the second red 5 (the trump's pair), 15 pieces as the first player.
        static readonly int[] Hand = { 1, 2, 3, 18, 40, 60, 70, 80, 90, 100, 105, 31, 32, 33, 34 };
        /// <summary>
        /// Shared by every deal and by the trump declare, pick and undo messages.
        /// </summary>
        const int Trump = 5;

        static GameGUI Gui { get { return GameGUI.Instance; } }

        /// <summary>
        /// Seats are looked up by the table's index, the same screen_index the server messages use:
        /// after sitting at screen_index 3, Seat(3) shows Alice.
        /// </summary>
        static UserHolder Seat(int index) {
            return Gui.SeatsManager.GetSeatAt(index);
        }

        /// <summary>Bob (first) discarded the pieces one turn each, so it is Alice's turn to draw.</summary>
        static void DealToBobThenAliceDraws(params int[] bobDiscards) {
            // Bob (seat 2) is first, so Alice gets only the first 14 pieces of Hand.
            TestGame.Deal(2, Trump, Hand.Take(14).ToArray());
            // Each discard is pushed as a next-turn message. Every message except the last gives
            // the turn back to seat 2, and the last gives it to seat 1. For (44, 45, 46) the turns
            // are 2, 2, 1, so Alice's turn starts with all three on the pile.
            for (int i = 0; i < bobDiscards.Length; i++) {
                TestGame.Push(CMessageIngameNextTurn.COMMAND_NAME, new CMessageIngameNextTurn {
                    turn = i == bobDiscards.Length - 1 ? 1 : 2, seconds = 20, ok = true, card = -1, current_card = bobDiscards[i] });
            }
            // The discards fly in from Bob's seat.
            TestGame.Frames(20);
        }

        /// <summary>
        /// Inactive pieces in the container are left out. The result follows child order, which the
        /// tests read as the pile's order.
        /// </summary>
        static PieceScript[] Discards() {
            return Gui.TableManager.DiscardsZone.ImagesContainer.GetComponentsInChildren<PieceScript>().Where(p => p.gameObject.activeSelf).ToArray();
        }

        [Fact]
        public void JoinSetsUpTheTableAndSeatsJoiningAndLeavingPlayers() {
            var join = Messages.Join();
            ((CPlayerS)join.players[1]).money = 41000;
            TestGame.EnterTable(join);

            // After EnterTable the game scene is loaded and the loading panel is hidden. An
            // orthographic size of 540 is half of a 1080-unit-high view, and the canvas is 1920
            // wide.
            Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
            Assert.False(Overlord.Instance.LoadingScreen.Panel.activeSelf);
            Assert.Equal(540f, Camera.main.orthographicSize);
            Assert.Equal(1920f, Overlord.CanvasWidth);
            // The joined room is recorded as 3, and the client sits in seat 1.
            Assert.Equal(3, Overlord.Instance.LastJoinedRoom);
            Assert.Equal(1, Overlord.Instance.MatchData.ClientSeatIndex);
            Assert.True(Seat(1).IsMe);
            Assert.Equal("Alice", Seat(1).UserName);
            Assert.Equal("Bob", Seat(2).UserName);
            Assert.Equal("$41,000", Seat(2).MoneyDisplay.text);
            Assert.False(Seat(3).gameObject.activeSelf);
            Assert.Equal(GameGUI.PlayerStates.SIT_DOWN, Gui.PlayerState);

            // A new player fills the hidden seat 3, and the seat shows the message's money, 5000.
            TestGame.Push(CMessageGameNewPlayer.COMMAND_NAME, new CMessageGameNewPlayer { index = 3, active = false, money = 5000, profile = Messages.Profile(2002, "Carol", 4000) });
            Assert.True(Seat(3).gameObject.activeSelf);
            Assert.Equal("Carol", Seat(3).UserName);
            Assert.Equal("$5,000", Seat(3).MoneyDisplay.text);

            // An exit for a seat held by a person hides the seat and clears its profile.
            TestGame.Push(CMessageGameExitPlayer.COMMAND_NAME, new CMessageGameExitPlayer { index = 3 });
            Assert.False(Seat(3).gameObject.activeSelf);
            Assert.Null(Seat(3).UserProfile);

            // A robot takes over Bob's seat.
            TestGame.Push(CMessageGameExitPlayer.COMMAND_NAME, new CMessageGameExitPlayer { index = 2, is_robot = true });
            // With is_robot set, the seat stays shown as a robot with an empty name, and the
            // client stays in the game scene.
            Assert.True(Seat(2).gameObject.activeSelf);
            Assert.True(Seat(2).IsRobot);
            Assert.Equal("", Seat(2).UserName);
            Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void ReconnectJoinRestoresTheRunningHand() {
            var join = Messages.Join();
            // A join that carries game_data and reconnect_data resumes a running hand. The turn,
            // pot, trump and discard pile come from game_data, Bob's melds and points from his
            // player entry, and Alice's cards from reconnect_data.
            join.game_data = new CGameDataS { turn = 1, pot = 300, trump = Trump, discard = new ArrayList { 44, 45 }, winners = new ArrayList() };
            var bob = (CPlayerS)join.players[1];
            bob.melds = new ArrayList { new ArrayList { 27, 28, 29 } };
            bob.points = 6;
            join.reconnect_data = new CPlayerReconnectDataS { cards = new ArrayList { 10, 11, 12 }, doubles = new ArrayList() };
            TestGame.EnterTable(join);

            Assert.Equal(new[] { 10, 11, 12 }, TestGame.Board());
            // The discard pile keeps the given order, 44 then 45.
            Assert.Equal(new[] { 44, 45 }, Discards().Select(p => p.PieceCode));
            Assert.Equal(new[] { 27, 28, 29 }, Seat(2).MeldZone.MeldLineList.Single().Pieces.Select(p => p.PieceCode));
            Assert.Equal(6, Seat(2).SeatPoints);
            Assert.Equal("$300", Gui.TableManager.BetSum.BetDisplay.text);
            Assert.Equal(Trump, Gui.TableManager.TrumpZone.TrumpPiece.PieceCode);
            // With turn 1, the client's seat, the client resumes in PLAY at the DRAW step.
            Assert.Equal(GameGUI.ClientStates.PLAY, Gui.ClientState);
            Assert.Equal(InGameStateHandler.InGameState.DRAW, Gui.CurrentInGameState);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void ClientRemovedFromItsSeatByTheServerLeavesForTheLobby() {
            TestGame.EnterTable();
            // An exit for the client's own seat, 1, sends a room exit and leads back to the lobby.
            TestGame.Push(CMessageGameExitPlayer.COMMAND_NAME, new CMessageGameExitPlayer { index = 1 });
            // The returned message is not inspected. The call only looks up the room-exit request
            // that was sent.
            TestGame.LastSent(CReqdataRoomExit.COMMAND_NAME);
            // The test waits both for the lobby scene and for the scene to finish loading. After
            // that the match data is gone.
            TestGame.RunUntil(() => Overlord.IsLobbyScene() && Overlord.SceneLoaded);
            Assert.Null(Overlord.Instance.MatchData);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void SpectatorSitsDownOnAnEmptySeatThenStandsUp() {
            var join = Messages.Join();
            // Removing the first player entry leaves Alice out of the seats, so she enters as a
            // spectator.
            join.players.RemoveAt(0);
            TestGame.EnterTable(join);
            Assert.Equal(GameGUI.PlayerStates.SIT_UP, Gui.PlayerState);
            Assert.Equal(GameGUI.ClientStates.SPECTATE, Gui.ClientState);
            // Empty seats are shown to a spectator so one can be tapped, and seat 3 is one of
            // them.
            Assert.True(Seat(3).gameObject.activeSelf);

            TestGame.Tap(Seat(3));
            // Tapping an empty seat asks to sit there, with the seat's index as screen_index.
            Assert.Equal(3, ((CReqdataSwitchStatus)TestGame.LastSent(CReqdataSwitchStatus.COMMAND_NAME).Data).screen_index);

            // The switch reply seats the client at 3 with 24750. The client then waits rather than
            // plays, and the empty seat 1 is hidden.
            TestGame.Push(CMessageSwitchSpect.COMMAND_NAME, new CMessageSwitchSpect { screen_index = 3, money = 24750, is_active = false });
            Assert.Equal(3, Overlord.Instance.MatchData.ClientSeatIndex);
            Assert.Equal("Alice", Seat(3).UserName);
            Assert.Equal("$24,750", Seat(3).MoneyDisplay.text);
            Assert.Equal(GameGUI.PlayerStates.SIT_DOWN, Gui.PlayerState);
            Assert.Equal(GameGUI.ClientStates.WAIT, Gui.ClientState);
            Assert.False(Seat(1).gameObject.activeSelf);

            // Standing up sends a room exit. The server's exit for seat 3 then keeps the client at
            // the table as a spectator: the seat index goes back to 0, seat 1 is shown again and
            // the scene is unchanged.
            TestGame.Tap(Gui.TableManager.SitUpLeaveSceneButton);
            TestGame.LastSent(CReqdataRoomExit.COMMAND_NAME);
            TestGame.Push(CMessageGameExitPlayer.COMMAND_NAME, new CMessageGameExitPlayer { index = 3 });
            Assert.Equal(GameGUI.PlayerStates.SIT_UP, Gui.PlayerState);
            Assert.Equal(GameGUI.ClientStates.SPECTATE, Gui.ClientState);
            Assert.Equal(0, Overlord.Instance.MatchData.ClientSeatIndex);
            Assert.Null(Seat(3).UserProfile);
            Assert.True(Seat(1).gameObject.activeSelf);
            Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void GameStartCountsDownAndTheBetsGoToThePot() {
            TestGame.EnterTable();
            // The start message gives a 5-second countdown and each seat's money after its bet.
            TestGame.Push(CMessageGameStart.COMMAND_NAME, new CMessageGameStart { seconds = 5, money_updates = new ArrayList {
                new CPlayerMoneyUpdateS { screen_index = 1, money = 9000 }, new CPlayerMoneyUpdateS { screen_index = 2, money = 8000 } } });

            Assert.Equal("5", Gui.CountdownDisplay.text);
            Assert.Equal(GameGUI.ClientStates.PLAY, Gui.ClientState);
            Assert.Equal("$8,000", Seat(2).MoneyDisplay.text);
            // Each seated player's bet is 100, and Bob's seat shows the 8000 from his money
            // update.
            Assert.Equal(100, Seat(1).UserBetS.Bet);
            Assert.Equal(100, Seat(2).UserBetS.Bet);
            // After 40 frames the countdown reads 3 and both bets have gone into the pot, 100 +
            // 100 = $200, with the seat bet views hidden.
            TestGame.Frames(40);
            Assert.Equal("3", Gui.CountdownDisplay.text);
            Assert.True(Gui.TableManager.BetSum.gameObject.activeSelf);
            Assert.Equal("$200", Gui.TableManager.BetSum.BetDisplay.text);
            Assert.False(Seat(1).UserBetS.gameObject.activeSelf);
            // After 110 frames in all, the countdown is hidden.
            TestGame.Frames(70);
            Assert.False(Gui.CountdownDisplay.gameObject.activeSelf);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void DealPutsTheHandOnTheBoardWithPotStakeAndTrump() {
            TestGame.EnterTable();
            // Alice (seat 1) is first and gets all 15 pieces of Hand.
            TestGame.Deal(1, Trump, Hand);

            // The board lists the hand sorted by piece code.
            Assert.Equal(Hand.OrderBy(c => c).ToArray(), TestGame.Board());
            Assert.Equal("$200", Gui.TableManager.BetSum.BetDisplay.text);
            Assert.True(Gui.TableManager.BetSum.gameObject.activeSelf);
            Assert.Equal(100, Seat(2).UserBetS.Bet);
            // Alice's stake of 100 is taken from the default 10000, leaving 9900.
            Assert.Equal(10000 - 100, LocalUserData.MoneyValue);
            Assert.Equal(Trump, Gui.TableManager.TrumpZone.TrumpPiece.PieceCode);
            // 14 pieces each and one more for the first player, and the trump, are off the stack.
            Assert.Equal("76", Gui.TableManager.StackedCardsPileZone.RemainingPiecesDisplay.text);
            Assert.Equal(GameGUI.ClientStates.PLAY, Gui.ClientState);
            // The first player holds its extra piece and starts by discarding: the stack is closed.
            Assert.Equal(InGameStateHandler.InGameState.DISCARD, Gui.CurrentInGameState);
            // Tapping the stack during DISCARD sends no pick-up request.
            TestGame.Tap(Gui.TableManager.StackedCardsPileZone);
            Assert.Empty(TestGame.Sent(CReqdataIngamePickupNew.COMMAND_NAME));
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void DoublesAreDeclaredOrTheHandRefusedAndExchangesSwapPieces() {
            TestGame.EnterTable();
            TestGame.Deal(1, Trump, Hand);
            // The declare message offers 31 and 32 as doubles for 10 seconds, and the zone lists
            // them in that order.
            TestGame.Push(CMessageIngameDeclare.COMMAND_NAME, new CMessageIngameDeclare { seconds = 10, doubles = new ArrayList { 31, 32 } });
            var zone = Gui.TableManager.DoublesZone;
            var doubles = zone.PiecesContainer.GetComponentsInChildren<PieceScript>();
            Assert.Equal(new[] { 31, 32 }, doubles.Select(p => p.PieceCode));

            // Tapping a double sends its code. A second tap on the same piece sends nothing more,
            // so there is only one declare request.
            TestGame.Tap(doubles[1]);
            Assert.Equal(32, ((CReqdataIngameDeclare)TestGame.LastSent(CReqdataIngameDeclare.COMMAND_NAME).Data).card_code);
            TestGame.Tap(doubles[1]);
            Assert.Single(TestGame.Sent(CReqdataIngameDeclare.COMMAND_NAME));

            // Refusing sends a refuse request and hides the refuse button.
            TestGame.Tap(zone.RefuseButton);
            TestGame.LastSent(CReqdataIngameRefuse.COMMAND_NAME);
            Assert.False(zone.RefuseButton.gameObject.activeSelf);

            // doubles_large goes to the big display and doubles_small to the small one.
            TestGame.Push(CMessageIngameDoubles.COMMAND_NAME, new CMessageIngameDoubles { doubles_small = 1, doubles_large = 2 });
            Assert.Equal("2", zone.DoublesBigDisplay.text);
            Assert.Equal("1", zone.DoublesSmallDisplay.text);

            // The exchange [40, 53] swaps the first piece for the second: 40 leaves the board and
            // 53 joins it.
            TestGame.Push(CMessageIngameExchange.COMMAND_NAME, new CMessageIngameExchange { seconds = 10, exchange = new ArrayList { 40, 53 } });
            Assert.Contains(53, TestGame.Board());
            Assert.DoesNotContain(40, TestGame.Board());
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void TrumpPairIsDeclaredAndTheTrumpPickedUpAndUndone() {
            TestGame.EnterTable();
            TestGame.Deal(1, Trump, Hand);
            var options = Gui.TableManager.MeldOptions;
            // Alice's hand holds the trump's pair, so the declare-trump button is shown right
            // after the deal.
            Assert.True(options.DeclareTrumpButtonTextPair.ButtonComponent.gameObject.activeInHierarchy);

            TestGame.Tap(options.DeclareTrumpButtonTextPair.ButtonComponent);
            TestGame.LastSent(CReqdataIngameTrumpDeclare.COMMAND_NAME);
            // The declare reply gives seat 1 the 50 points, names Alice in the notice and ends her
            // right to declare.
            TestGame.Push(CMessageIngameTrumpDeclare.COMMAND_NAME, new CMessageIngameTrumpDeclare { trump = Trump, screen_index = 1, points = 50 });
            Assert.Equal("Alice declared the trump!", Gui.GetComponentInChildren<InstructionsManager>().NoticeDisplay.text);
            Assert.Equal(50, Seat(1).SeatPoints);
            Assert.False(Overlord.Instance.MatchData.CanDeclareTrump);
            Assert.False(options.DeclareTrumpButtonTextPair.ButtonComponent.gameObject.activeInHierarchy);

            // Tapping the trump piece asks for it. The pick reply adds the trump to the board, 15
            // + 1 = 16 pieces, and hides the trump zone.
            TestGame.Tap(Gui.TableManager.TrumpZone.TrumpPiece);
            TestGame.LastSent(CReqdataIngameTrumpGet.COMMAND_NAME);
            TestGame.Push(CMessageIngameTrumpPick.COMMAND_NAME, new CMessageIngameTrumpPick { trump = Trump });
            Assert.Equal(Hand.Length + 1, TestGame.Board().Length);
            Assert.Contains(Trump, TestGame.Board());
            Assert.False(Gui.TableManager.TrumpZone.gameObject.activeSelf);

            // Undo sends a trump-undo request. After the reply and one frame, the board is the
            // sorted Hand again and the trump zone is back.
            TestGame.Tap(options.UndoMeldButtonTextPair.ButtonComponent);
            TestGame.LastSent(CReqdataIngameTrumpUndo.COMMAND_NAME);
            TestGame.Push(CMessageIngameTrumpUndo.COMMAND_NAME, new CMessageIngameTrumpUndo { trump = Trump });
            TestGame.Frames(1);
            Assert.Equal(Hand.OrderBy(c => c).ToArray(), TestGame.Board());
            Assert.True(Gui.TableManager.TrumpZone.gameObject.activeSelf);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void DrawFromTheStackOrTakeTheLastDiscard() {
            TestGame.EnterTable();
            // Bob discards 44 and passes the turn to Alice, who must draw.
            DealToBobThenAliceDraws(44);
            Assert.Equal(InGameStateHandler.InGameState.DRAW, Gui.CurrentInGameState);
            var pile = Gui.TableManager.StackedCardsPileZone;
            // The stack count is kept to check that one pick-up takes exactly one piece off.
            int left = pile.RemainingPieces;

            // Two taps send a single pick-up request: the repeated tap before the reply sends
            // nothing.
            TestGame.Tap(pile);
            TestGame.Tap(pile);
            Assert.Single(TestGame.Sent(CReqdataIngamePickupNew.COMMAND_NAME));
            // The reply's card_index is the code of the drawn piece, 50. It goes onto the board,
            // and the client then has to discard.
            TestGame.Push(CMessageIngamePickupNew.COMMAND_NAME, new CMessageIngamePickupNew { card_index = 50 });
            Assert.Contains(50, TestGame.Board());
            Assert.Equal(left - 1, pile.RemainingPieces);
            Assert.Equal(InGameStateHandler.InGameState.DISCARD, Gui.CurrentInGameState);

            // The other way: the server gives the client the discard it asked for.
            TestGame.EnterTable();
            DealToBobThenAliceDraws(44);
            // Tapping the single discard (44) asks for it. The reply moves it to the board and
            // empties the pile.
            TestGame.Tap(Discards().Single());
            TestGame.LastSent(CReqdataIngamePickupOld.COMMAND_NAME);
            TestGame.Push(CMessageIngamePickupOld.COMMAND_NAME, new CMessageIngamePickupOld { screen_index = 1, card_index = 44 });
            Assert.Contains(44, TestGame.Board());
            Assert.Empty(Discards());
            Assert.Equal(InGameStateHandler.InGameState.DISCARD, Gui.CurrentInGameState);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void BreakingTheDiscardPileTakesThePieceAndAllLaterOnes() {
            TestGame.EnterTable();
            // Bob's three discards leave the pile as 44, 45, 46, with 44 first.
            DealToBobThenAliceDraws(44, 45, 46);
            Assert.Equal(new[] { 44, 45, 46 }, Discards().Select(p => p.PieceCode));

            // Tapping 45, which is not the last piece, breaks the pile. No pick-up-old request is
            // sent: 45 and the later 46 go to the board, 44 stays, 45 becomes the break's primary
            // piece, and the client then has to discard.
            TestGame.Tap(Discards()[1]);
            Assert.Empty(TestGame.Sent(CReqdataIngamePickupOld.COMMAND_NAME));
            Assert.Equal(new[] { 44 }, Discards().Select(p => p.PieceCode));
            Assert.Contains(45, TestGame.Board());
            Assert.Contains(46, TestGame.Board());
            Assert.Equal(45, Gui.BreakPrimaryPiece.PieceCode);
            Assert.Equal(InGameStateHandler.InGameState.DISCARD, Gui.CurrentInGameState);
            TestGame.AssertNoErrors();
        }
    }
}
