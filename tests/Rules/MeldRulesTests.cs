/*
 * Checks the card rules in Util and how the running game groups board pieces. Card codes are
 * decoded into number, colour and owner, and codes above 104 are read as jokers. Lists of codes
 * are judged as melds and scored. Two dealt board pieces are moved apart to find where one group
 * splits into two. Each theory row is one case, so a new case needs only a new row.
 */
using System.Collections;
using System.Linq;
using Xunit;

namespace Tests {
    /// <summary>
    /// Card codes, runs and books with jokers, meld points, and the groups the board forms.
    /// Red 1-13 (and 14-26), black 27-52, blue 53-78, yellow 79-104, jokers above; thousands are the owner.
    /// </summary>
    public class MeldRulesTests {
        [Theory]
        [InlineData(14, 1, 0, 0)]
        [InlineData(52, 13, 1, 0)]
        [InlineData(2030, 4, 1, 2)]
        public void ACardCodeGivesNumberColourAndOwner(int code, int number, int color, int owner) {
            // 2030 traces as owner 2 from the thousands. That leaves 30, which falls in black
            // 27-52 and so gives number 30 - 26 = 4 with colour 1.
            Assert.Equal((number, color, owner), (Util.GetCardNumber(code), Util.GetCardColor(code), Util.GetCardOwner(code)));
            Assert.False(Util.CardIsJolly(code));
        }

        [Theory]
        [InlineData(105, 0)]
        [InlineData(1106, 1)]
        public void CodesAbove104AreJokers(int code, int owner) {
            Assert.True(Util.CardIsJolly(code));
            Assert.Equal(owner, Util.GetCardOwner(code));
        }

        /// <summary>
        /// A run is one colour in order, and 12-13-1 puts the ace after the king while 13-1-2 does
        /// not wrap. A book is one number in distinct colours, so 5,18,31 fails on two reds, and
        /// five cards fail even with a joker. A joker can fill a slot in a run or a book, and two
        /// cards are too few.
        /// </summary>
        [Theory]
        [InlineData(true, 1, 2, 3)]
        [InlineData(true, 12, 13, 1)]
        [InlineData(false, 13, 1, 2)]
        [InlineData(false, 12, 13, 1, 105)]
        [InlineData(false, 1, 2, 29)]
        [InlineData(true, 105, 2, 3)]
        [InlineData(true, 2, 105, 4)]
        [InlineData(true, 12, 13, 105)]
        [InlineData(true, 5, 31, 57)]
        [InlineData(true, 5, 31, 105)]
        [InlineData(false, 5, 18, 31)]
        [InlineData(false, 5, 31, 57, 83, 105)]
        [InlineData(false, 5, 31, 58)]
        [InlineData(false, 1, 2)]
        public void RunsAndBooksWithJokersAreMelds(bool meld, params int[] codes) {
            Assert.Equal(meld, Util.EvaluateMeld(new ArrayList(codes)));
        }

        /// <summary>
        /// Three tens score 30, three aces score 75 and four fives score 20, while 1,2,29 is no
        /// meld and scores 0.
        /// </summary>
        [Theory]
        [InlineData(25, 9, 10, 11)]
        [InlineData(15, 105, 5, 6)]
        [InlineData(30, 10, 36, 62)]
        [InlineData(75, 1, 27, 53)]
        [InlineData(20, 5, 31, 57, 83)]
        [InlineData(0, 1, 2, 29)]
        public void MeldPoints(int points, params int[] codes) {
            Assert.Equal(points, Util.GetMeldPoints(new ArrayList(codes)));
        }

        [Theory]
        [InlineData(105f, 1)]
        [InlineData(106f, 2)]
        public void BoardPiecesWithinAPieceWidthAndTheOffsetFormOneGroup(float gap, int groups) {
            PlayTests.Deal(2, 1, 2);
            var row = GameGUI.Instance.BoardManager.BoardRows[0];
            // Puts the second piece of the first row gap units to the right of the first. 105
            // keeps one group and 106 splits it, so the limit lies between those two gaps.
            row.PieceList[1].SetLocalPosition(row.PieceList[0].GetLocalPosition() + new UnityEngine.Vector3(gap, 0));

            Assert.Equal(groups, GameGUI.Instance.BoardManager.GetGroups().Count);
        }
    }
}
