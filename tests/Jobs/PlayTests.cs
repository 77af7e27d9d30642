/*
 * Drives the rummy table through the GUI singleton in xUnit tests. Each test deals a hand through
 * TestGame, pushes server messages, and drags or taps pieces through EngineHost. It then checks
 * board rows, meld lines, seat state and the requests the client sent. Helpers find a piece by
 * code on the board rows, turn groups and meld lines into comma-joined code strings, and fill the
 * timer fields of next-turn messages. Steps run in a fixed order: enter the table and deal, give
 * the client its turn, arrange or draw, then meld, steal, discard or close, and read the table
 * after the frames it needs.
 */
using System.Collections;
using System.Linq;
using com.renredex.goxlib.messages;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model.rummyboard;
using UnityEngine;
using Xunit;

namespace Tests {
    /// <summary>
    /// Play at the table: arranging the board, melds, discards, turns, closing, the end and a cancel.
    /// Card codes: red 1-13 (and 14-26), black 27-52, blue 53-78, yellow 79-104, jokers 105-106.
    /// </summary>
    public class PlayTests {
        // Red 1-2-3 (15 points), the red, black and blue 10 (30 points), then red 7, black 6, blue 5, red 4.
        static readonly int[] Hand = { 1, 2, 3, 10, 36, 62, 20, 45, 70, 4 };

        /// <summary>
        /// Read on each use rather than cached, so every step sees whatever instance
        /// GameGUI.Instance holds at that moment.
        /// </summary>
        static GameGUI Gui { get { return GameGUI.Instance; } }

        static MeldOptions Options { get { return Gui.TableManager.MeldOptions; } }

        /// <summary>Alice at the table (seat 1, Bob in seat 2) is dealt the cards; turn is the first player.</summary>
        internal static void Deal(int turn, params int[] cards) {
            // Every test starts here, so each one begins from a freshly entered table and a new
            // hand.
            TestGame.EnterTable();
            // 60 is passed through unchanged. A turn of 2 lets seat 2 act first, so a later
            // NextTurn with turn 1 hands the client its turn.
            TestGame.Deal(turn, 60, cards);
        }

        static void NextTurn(CMessageIngameNextTurn turn) {
            // Fills the timer and ok fields here, so callers set only the game content: turn,
            // melds, steals, points and discard card.
            turn.seconds = 20;
            turn.ok = true;
            TestGame.Push(CMessageIngameNextTurn.COMMAND_NAME, turn);
        }

        static PieceScript Piece(int code) {
            // Searches only the board rows. First throws InvalidOperationException when the code
            // is not there, so a piece already in a meld line or the discard zone cannot be
            // fetched this way.
            return Gui.BoardManager.BoardRows.SelectMany(r => r.PieceList).First(p => p.PieceCode == code);
        }

        static void Drag(int code, Component dropOn) {
            EngineHost.Drag(Piece(code).gameObject, dropOn.gameObject);
            // Advances one frame after each drop, so back-to-back drags each run on their own
            // frame.
            TestGame.Frames(1);
        }

        /// <summary>Drops the piece on the left part (before) or the right part (after) of the line's piece at index.</summary>
        static void Steal(int code, MeldLine line, int index, bool before) {
            // Here the frame runs before the drag and nothing waits after it; a later step reads
            // the result.
            TestGame.Frames(1);
            // The offset is a quarter piece width left or right of the target's centre, so the
            // drop lands on that piece's left or right half. For example, before = true gives x =
            // -PIECE_WIDTH / 4.
            EngineHost.Drag(Piece(code).gameObject, line.Content.GetChild(index).gameObject, new Vector2((before ? -1 : 1) * DataValues.PIECE_WIDTH / 4f, 0f));
        }

        static void Tap(ButtonTextPair button) {
            TestGame.Tap(button.ButtonComponent);
        }

        /// <summary>The tens go to the second row, away from red 1-2-3 and the loose pieces.</summary>
        static void MoveTensToSecondRow() {
            // Dropping on a row puts the piece at its start, which the overflow test relies on.
            // Dragging 62, 36, then 10 therefore leaves them as 10,36,62, the order the meld
            // checks expect.
            Drag(62, Gui.BoardManager.BoardRows[1]);
            Drag(36, Gui.BoardManager.BoardRows[1]);
            Drag(10, Gui.BoardManager.BoardRows[1]);
        }

        /// <summary>
        /// After Bob's turn (he melded, 20 points), Alice lays out red 1-2-3, the tens and red 7 apart
        /// and draws the card, which lands after red 3.
        /// </summary>
        static void DrawToClose(int card) {
            Deal(2, 1, 2, 3, 10, 36, 62, 20);
            // Turn 1 hands the client its turn after seat 2 scored 20 points, and current_card 88
            // puts yellow 10 on the discard pile.
            NextTurn(new CMessageIngameNextTurn { turn = 1, card = -1, current_card = 88, meld_trigger = 2, new_points = 20 });
            MoveTensToSecondRow();
            // Red 7 goes to the third row so it stays a group of its own instead of joining red
            // 1-2-3 or the tens.
            Drag(20, Gui.BoardManager.BoardRows[2]);
            // Tapping the stacked pile asks for a draw, and the pushed PickupNew answers with the
            // card. card picks what is drawn: 4 completes red 1-2-3-4, while 52 spoils the group.
            TestGame.Tap(Gui.TableManager.StackedCardsPileZone);
            TestGame.Push(CMessageIngamePickupNew.COMMAND_NAME, new CMessageIngamePickupNew { card_index = card, current_card = 88 });
        }

        static string[] Groups() {
            // One string per board group, e.g. "1,2,3" for red 1-2-3.
            return Gui.BoardManager.GetGroups().Select(g => Codes(g.Select(p => p.PieceCode))).ToArray();
        }

        static string[] Lines(int seat) {
            // Reads each line's pieces in child order, so a stolen piece shows where it was
            // inserted, as in "10,88,36,62".
            return Gui.SeatsManager.GetSeatAt(seat).MeldZone.MeldLineList
                .Select(l => Codes(l.Content.GetComponentsInChildren<PieceScript>().Select(p => p.PieceCode))).ToArray();
        }

        static string Codes(IEnumerable codes) {
            // Takes a non-generic IEnumerable so both the ArrayLists inside server requests and
            // int sequences can be joined; Cast<object> boxes the ints for string.Join.
            return string.Join(",", codes.Cast<object>());
        }

        static string Notice() {
            // Tests compare this text with localized strings, so the checks follow the current
            // language.
            return InstructionsManager.Instance.NoticeDisplay.text;
        }

        [Fact]
        public void DragArrangesPiecesOnTheBoardRowsAndTheBoardExpandsAndShrinks() {
            // Five red pieces and turn 2, so the client only rearranges and never plays.
            Deal(2, 1, 2, 3, 4, 5);
            var rows = Gui.BoardManager.BoardRows;

            Drag(5, rows[1]);
            // Dropping onto a piece instead of a row inserts the dragged piece at that piece's
            // place.
            Drag(1, Piece(3));

            Assert.Same(rows[1], Piece(5).BoardParent);
            Assert.Same(rows[1].transform, Piece(5).transform.parent);
            // 1 takes 3's place; 3 and 4 move one piece width to the right.
            Assert.Equal(new[] { 95f, 185f, 275f, 365f }, new[] { 2, 1, 3, 4 }.Select(c => Piece(c).GetLocalPosition().x));
            // The first row's pieces form one group in position order, and the moved 5 forms a
            // group of its own.
            Assert.Equal(new[] { "2,1,3,4", "5" }, Groups());

            var expand = Object.FindObjectOfType<ExpandBoardButtonScript>();
            TestGame.Tap(expand);
            // Twenty frames pass before the position and the arrow angle are read.
            TestGame.Frames(20);
            Assert.True(Gui.BoardManager.Expanded);
            // Expanded, the board sits two piece heights up; collapsed, it returns to y = 0, and
            // the arrow has turned 180 degrees.
            Assert.Equal(2 * Start.GameSetup.PieceHeight, Gui.BoardManager.RectTransform.anchoredPosition.y);
            Assert.Equal(180, expand.ButtonArrowImage.transform.eulerAngles.z, 3);

            TestGame.Tap(expand);
            TestGame.Frames(20);
            Assert.False(Gui.BoardManager.Expanded);
            Assert.Equal(0f, Gui.BoardManager.RectTransform.anchoredPosition.y);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void PiecesPushedPastTheEndOfARowMoveToItsLinkedRow() {
            // 22 pieces: 16 fill the first row, 6 go to the second.
            Deal(2, Enumerable.Range(1, 22).ToArray());
            var rows = Gui.BoardManager.BoardRows;

            // Each dropped at the start of the first row pushes the others right; a row holds 21.
            foreach (var code in rows[1].PieceList.Select(p => p.PieceCode).ToArray()) {
                Drag(code, rows[0]);
            }

            // Worked count: 16 + 6 = 22 pieces for 21 places, so the last piece of the first row,
            // 16, is pushed into rows[1].
            Assert.Equal(21, rows[0].PieceList.Count);
            Assert.Equal(new[] { 16 }, rows[1].PieceList.Select(p => p.PieceCode));
            Assert.Same(rows[1].transform, Piece(16).transform.parent);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void MeldLaysValidBoardGroupsIntoMeldLinesAndUndoTakesThemBack() {
            Deal(1, Hand);
            MoveTensToSecondRow();

            // Meld mode colours each board group: green if it is a valid meld (red 1-2-3, the
            // tens), red if not (red 7's group).
            Tap(Options.MeldButtonTextPair);
            Assert.Equal(Color.green, Piece(2).ImageComponent.color);
            Assert.Equal(Color.green, Piece(36).ImageComponent.color);
            Assert.Equal(Color.red, Piece(20).ImageComponent.color);

            // Tapping any piece of a green group lays the whole group down as a new meld line.
            TestGame.Tap(Piece(2));
            TestGame.Tap(Piece(36));
            Assert.Equal(new[] { "1,2,3", "10,36,62" }, Lines(1));
            Assert.Equal(new[] { 4, 20, 45, 70 }, TestGame.Board());

            // Undo takes back only the last meld line, the tens. They return to the board and show
            // green again.
            Tap(Options.UndoMeldButtonTextPair);
            Assert.Equal(new[] { "1,2,3" }, Lines(1));
            Assert.Equal(new[] { 4, 10, 20, 36, 45, 62, 70 }, TestGame.Board());
            Assert.Equal(Color.green, Piece(36).ImageComponent.color);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void DiscardSendsTheTurnsMeldsAndStealsAndTheNextTurnEndsIt() {
            // The hand holds red 2-3-4 with red 1 and yellow 10 kept apart, so there is a piece to
            // add at each end of a new meld.
            Deal(1, 2, 3, 4, 10, 36, 62, 20, 45, 70, 1, 88);
            MoveTensToSecondRow();
            Tap(Options.MeldButtonTextPair);
            TestGame.Tap(Piece(2));
            TestGame.Tap(Piece(36));
            Tap(Options.DoneMeldButtonTextPair);
            // Red 1 goes before the red 2-3-4 just laid down, yellow 10 after the red 10.
            var lines = Gui.SeatsManager.GetSeatAt(1).MeldZone.MeldLineList;
            Steal(1, lines[0], 0, true);
            Steal(88, lines[1], 0, false);

            // Once meld mode is done, tapping a board piece discards it and sends the request.
            TestGame.Tap(Piece(20));

            var sent = TestGame.LastSent(CReqdataIngameDiscard.COMMAND_NAME);
            var discard = (CReqdataIngameDiscard)sent.Data;
            Assert.Equal(77, sent.Token);
            Assert.Equal(20, discard.card_code);
            // Melds go out as they were laid down, without the added pieces. Steals travel
            // separately: meld_direction -1 means before and 1 means after, and player_index is
            // the seat that owns the line.
            Assert.Equal(new[] { "2,3,4", "10,36,62" }, discard.melds.Cast<ArrayList>().Select(Codes));
            Assert.Equal(new[] { (1, 1, 0, -1), (88, 1, 1, 1) },
                discard.stolen.Cast<CStealS>().Select(s => (s.card, s.player_index, s.meld_index, s.meld_direction)));
            Assert.Empty(discard.pickups);
            // The client waits in IDLE; the stolen pieces only show in the lines once the
            // next-turn message arrives.
            Assert.Equal(InGameStateHandler.InGameState.IDLE, Gui.CurrentInGameState);

            // This message settles the turn: current_card 20 puts the discard on the pile,
            // new_points 45 sets seat 1's points, and turn 2 starts seat 2's timer.
            NextTurn(new CMessageIngameNextTurn { turn = 2, card = -1, current_card = 20, new_points = 45, meld_trigger = 1 });
            TestGame.Frames(20);
            Assert.Equal(new[] { "1,2,3,4", "10,88,36,62" }, Lines(1));
            Assert.Equal(new[] { 45, 70 }, TestGame.Board());
            Assert.Equal(20, Gui.TableManager.DiscardsZone.ImagesContainer.GetComponentsInChildren<PieceScript>().Single().PieceCode);
            Assert.Equal(45, Gui.SeatsManager.GetSeatAt(1).SeatPoints);
            Assert.True(Gui.SeatsManager.GetSeatAt(2).TurnTimerImage.gameObject.activeSelf);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void AFirstMeldUnder45PointsKeepsTheDiscardBack() {
            Deal(1, Hand);
            MoveTensToSecondRow();
            Tap(Options.MeldButtonTextPair);
            TestGame.Tap(Piece(2));
            Tap(Options.DoneMeldButtonTextPair);

            // Red 1-2-3 alone is below the 45 that red 1-2-3 plus the tens (30) reach in the
            // discard test. So the discard is refused without any request: a notice shows, the
            // state stays DISCARD, and red 7 stays on the board.
            TestGame.Tap(Piece(20));

            Assert.Empty(TestGame.Sent(CReqdataIngameDiscard.COMMAND_NAME));
            Assert.Equal(I2.Loc.ScriptLocalization.Get(DataValues.STR_TUT_TOOFEW), Notice());
            Assert.Equal(InGameStateHandler.InGameState.DISCARD, Gui.CurrentInGameState);
            Assert.True(Piece(20).gameObject.activeSelf);
        }

        [Fact]
        public void AStealNeedsTheFirstMeldDoneAndAPieceThatFits() {
            // Black 4 (30) is added to the hand, and turn 2 lets seat 2 lay down black 1-2-3
            // first.
            Deal(2, Hand.Concat(new[] { 30 }).ToArray());
            NextTurn(new CMessageIngameNextTurn { turn = 1, card = -1, current_card = 88, meld_trigger = 2,
                new_melds = new ArrayList { new ArrayList { 27, 28, 29 } } });
            TestGame.Tap(Gui.TableManager.StackedCardsPileZone);
            // The draw puts the client into its discard phase, where steals are tried.
            TestGame.Push(CMessageIngamePickupNew.COMMAND_NAME, new CMessageIngamePickupNew { card_index = 90, current_card = 88 });
            // Keeps the row now, to show later that both refused pieces go back to it.
            var row = Piece(30).BoardParent;

            // Black 4 fits Bob's black 1-2-3, but Alice has not melded yet.
            Steal(30, Gui.SeatsManager.GetSeatAt(2).MeldZone.MeldLineList[0], 2, false);
            MoveTensToSecondRow();
            Tap(Options.MeldButtonTextPair);
            TestGame.Tap(Piece(2));
            TestGame.Tap(Piece(36));
            Tap(Options.DoneMeldButtonTextPair);
            // Red 7 does not go with red 1-2-3.
            Steal(20, Gui.SeatsManager.GetSeatAt(1).MeldZone.MeldLineList[0], 2, false);

            // Both steals are refused: the lines are unchanged and each piece sits in its old row
            // again.
            Assert.Equal(new[] { "27,28,29" }, Lines(2));
            Assert.Equal(new[] { "1,2,3", "10,36,62" }, Lines(1));
            Assert.Same(row.transform, Piece(30).transform.parent);
            Assert.Same(row.transform, Piece(20).transform.parent);
            TestGame.Tap(Piece(45));
            // A refused steal never reaches the discard request.
            Assert.Empty(((CReqdataIngameDiscard)TestGame.LastSent(CReqdataIngameDiscard.COMMAND_NAME).Data).stolen);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void NextTurnShowsTheOtherPlayersTurnAndGivesTheClientItsDraw() {
            Deal(2, Hand);

            // Bob, first, lays down black 1-2-3, adds black 4 to it and discards yellow 10.
            NextTurn(new CMessageIngameNextTurn { turn = 1, card = -1, current_card = 88, new_points = 20, meld_trigger = 2,
                new_melds = new ArrayList { new ArrayList { 27, 28, 29 } },
                new_stolen = new ArrayList { new CStealS { card = 30, player_index = 2, meld_index = 0, meld_direction = 1 } } });
            // Twenty frames pass before reading, so the turn's meld, steal and discard can appear.
            TestGame.Frames(20);

            // meld_direction 1 puts black 4 after black 1-2-3 in seat 2's line (player_index 2,
            // meld_index 0).
            Assert.Equal(new[] { "27,28,29,30" }, Lines(2));
            Assert.Equal(20, Gui.SeatsManager.GetSeatAt(2).SeatPoints);
            Assert.Equal(88, Gui.TableManager.DiscardsZone.ImagesContainer.GetComponentsInChildren<PieceScript>().Single().PieceCode);
            // The client's own turn opens in DRAW, with its timer on and seat 2's timer off.
            Assert.Equal(InGameStateHandler.InGameState.DRAW, Gui.CurrentInGameState);
            Assert.True(Gui.SeatsManager.GetSeatAt(1).TurnTimerImage.gameObject.activeSelf);
            Assert.False(Gui.SeatsManager.GetSeatAt(2).TurnTimerImage.gameObject.activeSelf);
            Assert.Equal(I2.Loc.ScriptLocalization.Get(DataValues.STR_NOTICE_CLIENT_TURN), Notice());
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void ClosingSendsTheBoardsGroupsAndTheEndShowsTheWinnerAndLevelUp() {
            // Drawing code 4 turns the first group into red 1-2-3-4.
            DrawToClose(4);

            Tap(Options.EndGameButtonTextPair);

            var sent = TestGame.LastSent(CReqdataIngameEnd.COMMAND_NAME);
            // Closing sends every board group, including red 7 as a lone group.
            Assert.Equal(new[] { "1,2,3,4", "10,36,62", "20" }, ((CReqdataIngameEnd)sent.Data).card_formations.Cast<ArrayList>().Select(Codes));
            Assert.Equal(77, sent.Token);

            TestGame.Push(CMessageIngameEnd.COMMAND_NAME, new CMessageIngameEnd {
                winners = new ArrayList { 1 }, winning_hand = new ArrayList { 1, 2, 3, 4, 10, 36, 62, 20 }, exp_current = 150, exp_needed = 300,
                money_updates = new ArrayList { new CPlayerMoneyUpdateS { screen_index = 1, money = 10300 } },
                profile_updates = new ArrayList {
                    new CProfileUpdateEndS { screen_index = 1, money = 10300, wins = 6, exp_level = 4 },
                    new CProfileUpdateEndS { screen_index = 2, money = 9900, exp_level = 2 } } });
            TestGame.Frames(30);

            // The winning-hand view shows winning_hand in the order it was sent.
            Assert.Equal("1,2,3,4,10,36,62,20", Codes(Gui.TableManager.WinningHandView.PiecesContainer.GetComponentsInChildren<PieceScript>().Select(p => p.PieceCode)));
            Assert.True(Gui.WinScreen.gameObject.activeInHierarchy);
            Assert.True(Gui.WinScreen.LevelUpWindow.gameObject.activeSelf);
            // Points shows exp_level 4, taken from seat 1's profile update.
            Assert.Equal(4, Gui.WinScreen.LevelUpWindow.Points);
            Assert.True(Gui.SeatsManager.GetSeatAt(2).FinalPointsWindow.gameObject.activeSelf);
            Assert.Equal("20 pts.", Gui.SeatsManager.GetSeatAt(2).FinalPointsWindow.PointsDisplay.text);
            // Money and experience come from the end message: 10300, level 4, and 150 of 300.
            Assert.Equal(10300, LocalUserData.MoneyValue);
            Assert.Equal((4, 150L, 300L), (LocalUserData.UserPublicProfile.exp_level, LocalUserData.UserPrivateProfile.exp_current, LocalUserData.UserPrivateProfile.exp_needed));
            Assert.Equal(GameGUI.ClientStates.WAIT, Gui.ClientState);
            Assert.Equal(I2.Loc.ScriptLocalization.Get(DataValues.STR_NOTICE_WIN_ME), Notice());

            // Back shows the winner's panel the level-up panel went before.
            Gui.WinScreen.HandleBack();
            Assert.True(Gui.WinScreen.WinnerWindow.gameObject.activeSelf);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void ClosingWithAGroupThatIsNoMeldSendsNothing() {
            // Black 13 lands beside red 1-2-3, making a group that is no meld.
            DrawToClose(52);

            Tap(Options.EndGameButtonTextPair);

            // The group 1,2,3,52 is not a meld, so no end request is sent and the turn stays in
            // DISCARD.
            Assert.Empty(TestGame.Sent(CReqdataIngameEnd.COMMAND_NAME));
            Assert.Equal(InGameStateHandler.InGameState.DISCARD, Gui.CurrentInGameState);
        }

        [Fact]
        public void AClosingTheServerRefusesGivesTheTurnBack() {
            DrawToClose(4);
            Tap(Options.EndGameButtonTextPair);

            // An error with the unlock behaviour and the close-on-full-board-meld type hands the
            // turn back to the client.
            TestGame.Push(QMessageError.COMMAND_NAME, new QMessageError { behavior = DataValues.ERR_BHV_UNLOCK, type = DataValues.CLIENT_ERROR_CLOSE_ON_FULL_BOARD_MELD });

            Assert.Equal(InGameStateHandler.InGameState.DISCARD, Gui.CurrentInGameState);
            TestGame.Tap(Piece(20));
            // The refused close leaves the hand unchanged, so red 7 can still be discarded.
            Assert.Equal(20, ((CReqdataIngameDiscard)TestGame.LastSent(CReqdataIngameDiscard.COMMAND_NAME).Data).card_code);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void GameCancelClearsTheHandFromSeatsAndTable() {
            Deal(2, Hand);
            NextTurn(new CMessageIngameNextTurn { turn = 1, card = -1, current_card = 88, new_points = 20, meld_trigger = 2,
                new_melds = new ArrayList { new ArrayList { 27, 28, 29 } } });
            // Bob leaves; Alice cannot play on alone.
            TestGame.Push(CMessageGameExitPlayer.COMMAND_NAME, new CMessageGameExitPlayer { index = 2 });

            // The cancel arrives after seat 2 has left and its meld 27,28,29 is on the table,
            // giving it a line to clear.
            TestGame.Push(CMessageGameCancel.COMMAND_NAME, new CMessageGameCancel());

            Assert.Empty(TestGame.Board());
            Assert.Empty(Lines(2));
            Assert.Equal(0, Gui.SeatsManager.GetSeatAt(2).SeatPoints);
            Assert.False(Gui.TableManager.DiscardsZone.gameObject.activeSelf);
            // Passing true counts inactive children too, so even hidden pieces must be gone from
            // the discard zone.
            Assert.Empty(Gui.TableManager.DiscardsZone.ImagesContainer.GetComponentsInChildren<PieceScript>(true));
            Assert.Equal(InGameStateHandler.InGameState.IDLE, Gui.CurrentInGameState);
            Assert.Equal(GameGUI.ClientStates.WAIT, Gui.ClientState);
            Assert.False(Gui.SeatsManager.GetSeatAt(1).TurnTimerImage.gameObject.activeSelf);
            Assert.Equal(I2.Loc.ScriptLocalization.Get(DataValues.STR_NOTICE_CANCEL), Notice());
            TestGame.AssertNoErrors();
        }
    }
}
