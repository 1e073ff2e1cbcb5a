/*
 * Round 6 is tested four ways: a whole round driven from the menu, Desk61's rule that each suit
 * grows out from its seven, the point charged for each pass, and frmPlayerScore's choice between
 * the next round and the end of the game. The form tests move the game on by calling A2 with
 * TimerState.TIMEOUT themselves. In form.state, a seat's turn is its index plus one, and state 6
 * is the user waiting to pass.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Velvotec.Tests
{
    public class QuabalaTests
    {
        private static Card C(Card.Suits suit, Card.CardType face)
        {
            return new Card(suit, face);
        }

        [Fact]
        public void TheQuabalaPlaysOutFromTheMenuToItsResultAndANewGame()
        {
            Form1 form = Game.Start();
            // The menu item first shows a Warning, which Yes confirms, then the Round 6 notice,
            // which OK closes.
            Game.Answer(dialog => Game.Press(dialog, "Yes", "OK"));
            Game.Call(form, "playQuabalaToolStripMenuItem_Click");
            Assert.Equal(new[] { "Warning", "Round 6" }, Game.Seen.ToArray());
            // Round 6 is led by the holder of the seven of clubs, found at players[state - 1].
            Assert.Contains(form.players[form.state - 1].CurrentHand.cards, card => card.Suit == Card.Suits.Clubs && card.FaceValue == Card.CardType.Seven);
            Player[] players = form.players;
            Button pass = Game.All<Button>(form).Single();
            int passes = 0;
            string result = null;
            Game.Answer(dialog =>
            {
                // The score dialog ends the round. By then all 52 cards lie on the desk, and New
                // Game starts a new game at round 1.
                if (dialog is frmPlayerScore)
                {
                    Assert.Equal(52, form.desk.numcards);
                    result = Game.All<Label>(dialog).Single().Text;
                    return Game.Press(dialog, "New Game");
                }
                return Game.Press(dialog, "Yes", "OK");
            });
            // Each pass through the loop either clicks Pass when the user is stuck or takes one
            // timer step. When that step gives the turn to the user in round 6, the user plays the
            // computer's choice.
            while (form.round == 6)
                if (form.state == 6)
                {
                    Assert.True(pass.Visible);
                    passes++;
                    pass.PerformClick();
                }
                else
                {
                    form.A2((int)TimerState.TIMEOUT);
                    if (form.state == 4 && form.round == 6)
                        Game.PlayForUser(form);
                }
            Assert.Equal(new[] { "Velvotec - Round Score", "Warning", "Round 1" }, Game.Seen.ToArray());
            // Each pass costs one point, so the user's round 6 points in slot 5 equal the clicks
            // on Pass.
            Assert.Equal(passes, players[3].Score[5]);
            // Rounds 1 to 5 were never played, so the running total in slot 6 holds only round 6's
            // points.
            Assert.All(players, player => Assert.Equal(player.Score[5], player.Score[6]));
            Assert.EndsWith("Total: " + players[3].gameScore, result);
            Assert.All(form.players, player => Assert.Equal(13, player.CurrentHand.Count));
            Game.Close(form);
        }

        [Fact]
        public void CardsBuildOutFromTheSevens()
        {
            Game.New();
            Desc desk = new Desk61();
            Player player = new Player(new Point(15, 220), "", 5000, null, Player.playerType.computer);
            Assert.False(desk.PutCard(player, C(Card.Suits.Hearts, Card.CardType.Eight)));
            Assert.True(desk.PutCard(player, C(Card.Suits.Hearts, Card.CardType.Seven)));
            // Once the seven of hearts is down, only its neighbours, the six and the eight, may
            // follow in that suit. Other suits still need their own seven.
            Assert.True(desk.CanMove(player, C(Card.Suits.Hearts, Card.CardType.Eight)));
            Assert.True(desk.CanMove(player, C(Card.Suits.Hearts, Card.CardType.Six)));
            Assert.False(desk.CanMove(player, C(Card.Suits.Hearts, Card.CardType.Nine)));
            Assert.False(desk.CanMove(player, C(Card.Suits.Hearts, Card.CardType.Five)));
            Assert.False(desk.CanMove(player, C(Card.Suits.Spades, Card.CardType.Eight)));
            Assert.True(desk.CanMove(player, C(Card.Suits.Spades, Card.CardType.Seven)));
            // The computer lays the seven that opens the way to most of its own cards
            foreach (Card card in new[] { C(Card.Suits.Spades, Card.CardType.Seven), C(Card.Suits.Clubs, Card.CardType.Seven),
                C(Card.Suits.Clubs, Card.CardType.Five), C(Card.Suits.Clubs, Card.CardType.Six), C(Card.Suits.Spades, Card.CardType.Ace) })
                player.GetHands()[0].Add(card);
            // AlgorithmNinePosValue sets each card's Value. The expected array follows the order
            // the cards were added, so the clubs seven gets 2 and the spades seven gets 1.
            player.AlgorithmNinePosValue();
            Assert.Equal(new[] { 1, 2, 0, 1, 0 }, player.CurrentHand.cards.Select(card => card.Value).ToArray());
            // On an empty Desk61, the card chosen for round 6 is the highest-valued seven, at
            // index 1.
            Assert.Same(player.CurrentHand.cards[1], player.GetCardForRound(6, new Desk61()));
        }

        [Fact]
        public void PassingCostsAPoint()
        {
            Form1 form = Game.Start();
            // Round 6 is set up by hand: a fresh Desk61, and every seat reset to a lone eight of
            // hearts. No seat can lay it while no seven is out, so each turn ends in a pass.
            form.round = 6;
            form.desk = new Desk61();
            foreach (Player player in form.players)
            {
                player.Reset();
                player.GetHands()[0].Add(C(Card.Suits.Hearts, Card.CardType.Eight));
            }
            form.state = 4;
            form.A2((int)TimerState.TIMEOUT);
            // One step on the user's turn finds no move, switches to state 6 and charges the point
            // at once, before Pass is clicked.
            Assert.Equal(6, form.state);
            Assert.Equal(1, form.players[3].Score[5]);
            Game.All<Button>(form).Single().PerformClick();
            form.A2((int)TimerState.TIMEOUT);
            Assert.Equal(1, form.state);
            form.A2((int)TimerState.TIMEOUT);
            form.A2((int)TimerState.TIMEOUT); // The next paint shows db_PassMessage and counts the pass
            Assert.Equal(2, form.state);
            // Seat 0's pass is charged both in its round slot and in its running total.
            Assert.Equal(1, form.players[0].Score[5]);
            Assert.Equal(1, form.players[0].Score[6]);
            Game.Close(form);
        }

        [Fact]
        public void NextRoundPlaysTheRoundsAgainWithTheGameScoreKept()
        {
            Form1 form = Game.Start();
            form.players[3].Score[6] = 40;
            form.players[3].gameScore = 5040;
            form.round = 6;
            form.state = 0;
            Game.Answer(dialog => Game.Press(dialog, "Next Round", "OK"));
            // ShowDialog runs its own message loop, so Game's answering timer still ticks and
            // presses Next Round. The round goes back to 1 and the round total is cleared, while
            // gameScore carries over.
            new frmPlayerScore("", "", 5040).ShowDialog(form);
            Assert.Equal(1, form.round);
            Assert.Equal(0, form.players[3].Score[6]);
            Assert.Equal(5040, form.players[3].gameScore);
            Assert.All(form.players, player => Assert.Equal(13, player.CurrentHand.Count));
            // With a third argument of 0, the dialog titles itself as game over and disables its
            // first button.
            frmPlayerScore over = new frmPlayerScore("", "", 0);
            Assert.Equal("Game over - Thank you for playing", over.Text);
            Assert.False(Game.All<Button>(over).First().Enabled);
            Game.Close(form);
        }
    }
}
