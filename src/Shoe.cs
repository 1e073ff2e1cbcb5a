using System;

namespace Velvotec
{
    // The 52 cards
    public class Shoe
    {
        // The card decks' backs, by the ids of their images
        public enum Backs { Classic = 53, Rustic = 54, Plain = 55 }

        private static Random random = new Random();
        private Card[] cards = new Card[52];
        private int next = 0;
        private Backs back = Backs.Classic;

        public Shoe()
        {
            for (int i = 0; i < cards.Length; i++)
                cards[i] = new Card((Card.Suits)(i / 13), (Card.CardType)(i % 13));
        }

        // The back that face-down cards of this shoe are drawn with
        public Backs CardBack
        {
            get { return back; }
            set
            {
                back = value;
                foreach (Card card in cards)
                    card.Back = value;
            }
        }

        // The back of a deck name as frmChangeAppearance lists it; an unknown name gives the first
        public static Backs GetByName(string name)
        {
            return Enum.IsDefined(typeof(Backs), name) ? (Backs)Enum.Parse(typeof(Backs), name) : Backs.Classic;
        }

        // Gathers all cards and shuffles them
        public void Shuffle()
        {
            for (int i = cards.Length - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                Card card = cards[i];
                cards[i] = cards[j];
                cards[j] = card;
            }
            next = 0;
        }

        // Deals the next card
        public Card Next()
        {
            return cards[next++];
        }
    }
}
