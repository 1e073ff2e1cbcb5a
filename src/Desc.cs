using System;
using System.Drawing;

namespace Velvotec
{
    // Дека
    [Serializable]
    public class Desc
    {
        /// <summary>
        /// Counts the cards on the table; subclasses reset it when the table is cleared.
        /// </summary>
        public int numcards = 0; // Число карт на деке
        public Card.Suits suit; // Масть на деки
        public int round; // Текущый тур

        // Получить i-ую карту дики
        public virtual Card GetCard(int num)
        {
            // The base has no cards; subclasses return the card at a seat.
            return null;
        }

        public virtual void SetRound(int i)
        {
            round = i;
        }

        public virtual int GetRound()
        {
            return round;
        }

        // Можно ли положить на дику карту
        public virtual bool CanMove(Player player, Card card)
        {
            // By default any card may be played; subclasses enforce following suit.
            return true;
        }

        // Положить карту на дику
        public virtual bool PutCard(Player player, Card card)
        {
            return true;
        }

        public virtual void Draw(Graphics drawingSurface)
        {
        }

        // Возможность ИИ положить карту на дику
        public virtual void SetPlayerMove()
        {
        }

	// Получить полное число очков в раздаче
        public virtual int GetTotalScore(int i)
        {
            // The base just returns its argument; subclasses return a stored total.
            return i;
        }

	// Установить полное число очков в раздаче
        public virtual void SetTotalScore(int i, int score)
        {             
        }
    }
}
