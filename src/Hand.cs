using System;
using System.Collections.Generic;

namespace Velvotec
{
    // The cards a player holds
    [Serializable]
    public class Hand
    {
        public List<Card> cards = new List<Card>();

        public void Add(Card card)
        {
            cards.Add(card);
        }

        // The number of cards held; -1 once the hand is empty
        public int Count
        {
            get { return cards.Count > 0 ? cards.Count : -1; }
        }

        public List<Card>.Enumerator GetEnumerator()
        {
            return cards.GetEnumerator();
        }
    }
}
