using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velvotec
{
    // A seat at the table: its hand, its scores and the computer's choice of card
    [Serializable]
    public class Player
    {
        public enum playerType { computer, human }

        public const int Spacing = 20; // How far apart the cards of a hand lie

        public Point location;
        public string name = "";
        public int Number;
        public bool Active;
        public int[] Score = new int[7]; // [0..4] rounds 1-5, [5] the Quabala, [6] the total
        public int gameScore;
        private playerType type;
        private Hand[] hands = { new Hand() };
        private Card marked;

        public Player(Point location, string back, int start, NumericUpDown op, playerType type)
        {
            this.location = location;
            gameScore = start;
            this.type = type;
        }

        public Hand CurrentHand
        {
            get { return hands[0]; }
        }

        public Hand[] GetHands()
        {
            return hands;
        }

        // Empties the hand for a new deal; the scores stay
        public void Reset()
        {
            hands = new Hand[] { new Hand() };
            marked = null;
        }

        // The seats on the left and right hold their cards on their side, stacked downwards
        private bool Sideways
        {
            get { return Number == 0 || Number == 2; }
        }

        private Point Place(int i)
        {
            return Sideways ? new Point(location.X, location.Y + i * Spacing) : new Point(location.X + i * Spacing, location.Y);
        }

        // The user's hand face up, the computers' face down unless showAll
        public void DrawHands(Graphics drawingSurface, bool showAll)
        {
            for (int i = 0; i < CurrentHand.cards.Count; i++)
            {
                Card card = CurrentHand.cards[i];
                card.Draw(drawingSurface, Place(i), showAll || type == playerType.human, card == marked, Sideways);
            }
        }

        // Marks the card drawn under the point (the user's hand lies upright), or none
        public void GetCard(int x, int y)
        {
            marked = null;
            for (int i = 0; i < CurrentHand.cards.Count; i++)
                if (new Rectangle(Place(i), new Size(Card.Width, Card.Height)).Contains(x, y))
                    marked = CurrentHand.cards[i];
        }

        public Card GetSelected()
        {
            return marked;
        }

        public void UnMark()
        {
            marked = null;
        }

        // Takes the marked card out of the hand
        public void Clear()
        {
            CurrentHand.cards.Remove(marked);
            marked = null;
        }

        public bool HaveSuit(Card.Suits suit)
        {
            foreach (Card card in CurrentHand)
                if (card.Suit == suit)
                    return true;
            return false;
        }

        // Marks and returns the card the computer plays, or null when the desk allows none
        public Card GetCardForRound(int round, Desc desk)
        {
            Card high = null; // The highest card of the led suit on the table
            for (int i = 0; i < 4; i++)
            {
                Card card = desk.GetCard(i);
                if (card != null && card.Suit == desk.suit && (high == null || high.FaceValue < card.FaceValue))
                    high = card;
            }
            int best = int.MinValue;
            marked = null;
            foreach (Card card in CurrentHand)
            {
                if (!desk.CanMove(this, card))
                    continue;
                int worth;
                if (round == 6) // Open the way to the own cards, and to few of the others'
                    worth = card.Value * 20 + Math.Abs(card.Distance);
                else if (desk.numcards == 0 || card.Suit == desk.suit && (high == null || card.FaceValue > high.FaceValue))
                    worth = -(int)card.FaceValue; // Lead low; the lowest card when it takes the trick anyway
                else if (card.Suit != desk.suit)
                    worth = (int)card.FaceValue; // Throw off the highest card
                else
                    worth = 100 + (int)card.FaceValue; // The highest card that stays under the trick
                if (worth > best)
                {
                    best = worth;
                    marked = card;
                }
            }
            return marked;
        }

        // After the Quabala deal: each card's distance from the seven of its suit, and its value,
        // the number of this hand's cards of that suit that lie beyond it
        public void AlgorithmNinePosValue()
        {
            foreach (Card card in CurrentHand)
            {
                card.Distance = card.FaceValue - Card.CardType.Seven;
                card.Value = 0;
                foreach (Card other in CurrentHand)
                    if (other.Suit == card.Suit && (card.Distance >= 0 && other.FaceValue > card.FaceValue || card.Distance <= 0 && other.FaceValue < card.FaceValue))
                        card.Value++;
            }
        }
    }
}
