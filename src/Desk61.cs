using System;
using System.Drawing;

namespace Velvotec
{
    // The desk of the Quabala (round 6): each suit builds out from its seven in a row of its own
    [Serializable]
    class Desk61 : Desc
    {
        private Card[,] cards = new Card[4, 13]; // The laid cards by suit and face value

        // Where a card lies: a row a suit, between the hands
        private static Point Spot(Card card)
        {
            return new Point(125 + (int)card.FaceValue * 25, 135 + (int)card.Suit * 96);
        }

        // A seven may always be played, another card only beside its suit's run from the seven
        public override bool CanMove(Player player, Card card)
        {
            int face = (int)card.FaceValue;
            int seven = (int)Card.CardType.Seven;
            if (face == seven)
                return true;
            return cards[(int)card.Suit, face < seven ? face + 1 : face - 1] != null;
        }

        public override bool PutCard(Player player, Card card)
        {
            if (CanMove(player, card))
            {
                Program.form1.AnimationEndPos = Spot(card);
                Program.form1.AnimateCard(card, true, player);
                cards[(int)card.Suit, (int)card.FaceValue] = card;
                numcards++;
                return true;
            }
            return false;
        }

        // The turn passes to the next seat, 1-based, wrapping from 4 back to 1
        public override void SetPlayerMove()
        {
            Program.form1.state = Program.form1.currentPlayer % 4 + 1;
            Program.form1.currentPlayer++;
        }

        public override void Draw(Graphics drawingSurface)
        {
            foreach (Card card in cards)
                if (card != null)
                    card.Draw(drawingSurface, Spot(card), true, false, false);
        }

        public override int GetTotalScore(int i)
        {
            return Program.form1.players[i - 1].Score[6];
        }

        public override void SetTotalScore(int i, int score)
        {
            Program.form1.players[i - 1].Score[6] = score + Program.form1.players[i - 1].Score[6];
        }
    }
}
