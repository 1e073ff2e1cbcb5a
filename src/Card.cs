using System;
using System.Drawing;

namespace Velvotec
{
    // A playing card
    [Serializable]
    public class Card
    {
        public enum Suits { Clubs, Diamonds, Hearts, Spades }
        public enum CardType { Two, Three, Four, Five, Six, Seven, Eight, Nine, Ten, Jack, Queen, King, Ace }

        public const int Width = 71;
        public const int Height = 96;
        private static readonly string[] ranks = { "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" };
        private static readonly string[] symbols = { "♣", "♦", "♥", "♠" };
        private static readonly Font font = new Font("Arial", 9, FontStyle.Bold);

        public Suits Suit;
        public CardType FaceValue;
        public Shoe.Backs Back; // The back it shows when face down
        public int Distance; // Quabala: steps from the seven of its suit, negative below the seven
        public int Value; // Quabala: how many cards of its suit in the hand it opens the way to

        public Card(Suits suit, CardType faceValue)
        {
            Suit = suit;
            FaceValue = faceValue;
        }

        // Draws the card; sideways lays it on its side, as the seats on the left and right hold them
        public void Draw(Graphics drawingSurface, Point location, bool faceUp, bool marked, bool sideways)
        {
            if (sideways)
            {
                drawingSurface.TranslateTransform(location.X + Height, location.Y);
                drawingSurface.RotateTransform(90);
                location = Point.Empty;
            }
            Rectangle rect = new Rectangle(location, new Size(Width, Height));
            string id = faceUp ? ((int)Suit * 13 + (int)FaceValue + 1).ToString() : ((int)Back).ToString();
            drawingSurface.DrawImage(Resources.GetImage(id), rect);
            drawingSurface.DrawRectangle(marked ? Pens.Yellow : Pens.Black, rect);
            if (faceUp)
                drawingSurface.DrawString(ranks[(int)FaceValue] + symbols[(int)Suit], font,
                    Suit == Suits.Diamonds || Suit == Suits.Hearts ? Brushes.Red : Brushes.Black, location.X + 1, location.Y + 2);
            if (sideways)
                drawingSurface.ResetTransform();
        }
    }
}
