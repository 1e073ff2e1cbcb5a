/*
 * Rounds 1 to 5 are played through the real form, by user clicks and A1 timer steps, and checked
 * against their penalties, their leaders and the score table. The other tests build single tricks
 * straight onto a Desk15 with Trick and check who takes each trick and what it costs. In
 * form.state, the seat to move is its index plus one, and state 4 is the user's turn.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Velvotec.Tests
{
    public class RoundTests
    {
        [Fact]
        public void FiveRoundsPlayOutByClicksWithTheirPenaltiesUpToTheQuabala()
        {
            Form1 form = Game.Start();
            Game.Answer(dialog => Game.Press(dialog, "Play Next Round", "OK"));
            // Indexed by round, 1 to 5: the state seen while every hand is still full, which is
            // the leading seat plus one.
            int[] leaders = new int[6];
            while (form.round < 6)
            {
                if (form.players.All(player => player.CurrentHand.Count == 13))
                    leaders[form.round] = form.state;
                // The user's turns play the computer's choice, and every other turn is one timer
                // step.
                if (form.state == 4)
                    Game.PlayForUser(form);
                else
                    form.A1((int)TimerState.TIMEOUT);
            }
            // Ten a trick, ten a club, 25 a queen, 50 for the king of clubs and for the last trick
            Assert.Equal(new[] { 130, 130, 100, 50, 50 }, Enumerable.Range(0, 5).Select(r => form.players.Sum(player => player.Score[r])).ToArray());
            // Slot 6 is the running total of the five round slots.
            Assert.All(form.players, player => Assert.Equal(player.Score.Take(5).Sum(), player.Score[6]));
            Assert.Equal(new[] { "Score", "Round 2", "Score", "Round 3", "Score", "Round 4", "Score", "Round 5", "Score", "Round 6" }, Game.Seen.ToArray());
            // Rounds 2 to 5 are led by a seat with the fewest points of the round before
            for (int r = 2; r < 6; r++)
                Assert.Equal(form.players.Min(player => player.Score[r - 2]), form.players[leaders[r] - 1].Score[r - 2]);
            Assert.True(form.desk is Desk61);
            Game.Close(form);
        }

        [Fact]
        public void RoundRulesAndTheScoreTableOpenFromTheMenu()
        {
            Form1 form = Game.Start();
            form.players[2].Score[0] = form.players[2].Score[6] = 10;
            string[] rows = null;
            Game.Answer(dialog =>
            {
                // rows keeps the cells of the last list view seen. The asserted rows show that
                // this is the score table's.
                foreach (ListView table in Game.All<ListView>(dialog))
                    rows = table.Items.Cast<ListViewItem>().Select(row => string.Join(",", row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text))).ToArray();
                return Game.Press(dialog, "OK");
            });
            Game.Call(form, "roundRulesToolStripMenuItem_Click");
            Game.Call(form, "scoreToolStripMenuItem_Click");
            Assert.Equal(new[] { "Round 1", "Current Game Score" }, Game.Seen.ToArray());
            // Seat 2 holds 10 and the others hold 0, so seat 2 places last and the three tied
            // seats all place first.
            Assert.Equal(new[] { "Round 1,0,0,10,0", "Total:,0,0,10,0", ",First Place,First Place,Last Place,First Place" }, rows);
            Game.Close(form);
        }

        [Fact]
        public void AClickOnACardThatDoesNotFollowSuitIsRefused()
        {
            Form1 form = Game.Start();
            Player user = form.players[3];
            user.Reset();
            user.GetHands()[0].Add(new Card(Card.Suits.Hearts, Card.CardType.Ace));
            user.GetHands()[0].Add(new Card(Card.Suits.Clubs, Card.CardType.Three));
            form.desk = new Desk15();
            form.desk.PutCard(form.players[0], new Card(Card.Suits.Clubs, Card.CardType.Two));
            form.state = 4;
            // Card 0 is the ace of hearts, which does not follow seat 0's two of clubs, so the
            // click leaves the hand and the turn unchanged.
            Game.Click(form, 0);
            Assert.Equal(2, user.CurrentHand.Count);
            Assert.Equal(4, form.state);
            Game.Click(form, 1);
            Assert.Equal(Card.Suits.Hearts, user.CurrentHand.cards.Single().Suit);
            // The three of clubs follows suit and is taken, and state becomes 5.
            Assert.Equal(5, form.state);
            Game.Close(form);
        }

        // A trick of seat 0 to 3's cards in this order; seat 'lead' leads
        private static Form1 Trick(int round, int lead, params Card[] cards)
        {
            // Game.New makes the form Program.form1 without showing it, so nothing is dealt. Four
            // new computer players then take the seats.
            Form1 form = Game.New();
            form.players = new Player[4];
            for (int i = 0; i < 4; i++)
                form.players[i] = new Player(new Point(15, 220), "", 5000, null, Player.playerType.computer) { Number = i };
            form.round = round;
            form.desk = new Desk15();
            for (int i = 0; i < 4; i++)
                form.desk.PutCard(form.players[(lead + i) % 4], cards[(lead + i) % 4]);
            // SetPlayerMove settles the full trick: it scores the taker, clears the desk and sets
            // state to the taker's seat plus one.
            form.desk.SetPlayerMove();
            return form;
        }

        private static Card C(Card.Suits suit, Card.CardType face)
        {
            return new Card(suit, face);
        }

        [Fact]
        public void TheTrickGoesToTheHighestCardOfTheLedSuit()
        {
            // Seat 1 leads the five of hearts; seat 3's ace of spades does not follow and cannot take it
            Form1 form = Trick(1, 1, C(Card.Suits.Hearts, Card.CardType.Two), C(Card.Suits.Hearts, Card.CardType.Five),
                C(Card.Suits.Hearts, Card.CardType.Nine), C(Card.Suits.Spades, Card.CardType.Ace));
            // Seat 2's nine is the highest heart. So seat 2 leads next, as state 3, and gets 10
            // for the trick in round 1's slot.
            Assert.Equal(3, form.state);
            Assert.Equal(new[] { 0, 0, 10, 0 }, form.players.Select(player => player.Score[0]).ToArray());
            Assert.Equal(0, form.desk.numcards);
        }

        [Theory]
        [InlineData(2, 1, 20)] // Each club taken
        [InlineData(3, 2, 50)] // Each queen taken
        [InlineData(4, 3, 50)] // The king of clubs
        public void EachRoundPenalisesItsCards(int round, int slot, int penalty)
        {
            // Seat 0 leads the queen of clubs, and seat 1's king of clubs takes the trick. The
            // trick holds two clubs, two queens and the king of clubs: that is 2 × 10 in round 2,
            // 2 × 25 in round 3 and 50 in round 4.
            Form1 form = Trick(round, 0, C(Card.Suits.Clubs, Card.CardType.Queen), C(Card.Suits.Clubs, Card.CardType.King),
                C(Card.Suits.Hearts, Card.CardType.Queen), C(Card.Suits.Diamonds, Card.CardType.Two));
            Assert.Equal(2, form.state);
            Assert.Equal(penalty, form.players[1].Score[slot]);
            Assert.Equal(penalty, form.players[1].Score[6]);
        }

        [Fact]
        public void Round5PenalisesOnlyTheLastTrick()
        {
            Card[] trick = { C(Card.Suits.Clubs, Card.CardType.Two), C(Card.Suits.Clubs, Card.CardType.Three),
                C(Card.Suits.Clubs, Card.CardType.Four), C(Card.Suits.Clubs, Card.CardType.Five) };
            // Seat 3's five of clubs takes the trick. With every hand empty, it is the last trick,
            // worth 50.
            Form1 form = Trick(5, 0, trick);
            Assert.Equal(50, form.players[3].Score[4]);
            // With a card still in seat 3's hand, the replayed trick is not the last one, so the
            // score stays at 50.
            form.players[3].GetHands()[0].Add(C(Card.Suits.Spades, Card.CardType.Six));
            for (int i = 0; i < 4; i++)
                form.desk.PutCard(form.players[i], trick[i]);
            form.desk.SetPlayerMove();
            Assert.Equal(50, form.players[3].Score[4]);
        }

        [Fact]
        public void TheComputerPlaysOnlyCardsTheDeskAllows()
        {
            Form1 form = Trick(1, 0, C(Card.Suits.Hearts, Card.CardType.Ten), C(Card.Suits.Hearts, Card.CardType.Two),
                C(Card.Suits.Hearts, Card.CardType.Three), C(Card.Suits.Hearts, Card.CardType.Four));
            // The first trick goes to seat 0's ten, so seat 0 leads again and lays the ten of
            // hearts for a second trick.
            form.desk.PutCard(form.players[0], C(Card.Suits.Hearts, Card.CardType.Ten));
            Player player = form.players[2];
            player.GetHands()[0].Add(C(Card.Suits.Hearts, Card.CardType.Queen));
            player.GetHands()[0].Add(C(Card.Suits.Hearts, Card.CardType.Six));
            player.GetHands()[0].Add(C(Card.Suits.Spades, Card.CardType.Ace));
            // Seat 2 follows hearts by the round's own rules, staying under the ten
            form.state = 3;
            form.A1((int)TimerState.TIMEOUT);
            Assert.Equal(Card.CardType.Six, form.desk.GetCard(2).FaceValue);
            Assert.DoesNotContain(form.desk.GetCard(2), player.CurrentHand.cards);
            // On the Quabala's desk with no seven out, only a seven may be laid
            Assert.Null(player.GetCardForRound(6, new Desk61()));
        }
    }
}
