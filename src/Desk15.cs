/*
 * Runs one four-card trick at a time for the table variant derived from Desc, holding each played
 * card in the slot of the seat that played it. PutCard checks CanMove, records the led suit and
 * leader on the first card, animates the card to its seat position and stores it. SetPlayerMove is
 * then called to either pass the turn on or, once four cards lie on the table, pick the trick
 * winner, add the penalty for the form's current round, fly the cards to the winner and clear the
 * table. Draw paints either the static table or the cards in flight, depending on the isanimated
 * flag set during AnimateDesk.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velvotec
{
    // Дека для 15 партий
    [Serializable]
    class Desk15 : Desc
    {
        private Card[] cards = new Card[4]; // Карты на деке
        private bool isanimated;            // Идет ли анимация
        private Player[] players = new Player[4]; // Игроки соответствующие картам
        private int firstplayer = 0; // Первый ходящий игрок
        /// <summary>
        /// This field hides the inherited Desc.round, so SetRound and GetRound below read and write
        /// this copy while the base field stays untouched.
        /// </summary>
        private new int round = 1; // Текущий тур

        public override void SetRound(int i)
        {
            round = i;
        }

        public override int GetRound()
        {
            return round;
        }


        // Получить данную карту on deck
        public override Card GetCard(int num)
        {
            return cards[num];
        }

        /// <summary>
        /// The led suit and firstplayer are not reset here; the next first card in PutCard
        /// overwrites both.
        /// </summary>
        private void ClearTable() // Очистить стол перед сдачей
        {
            for (int i = 0; i < 4; i++)
            {
                cards[i] = null;
                if (players[i] != null)
                    players[i] = null;
            }
            numcards = 0;
        }

        // Проверить, можно ли положить карту данным игроком
        public override bool CanMove(Player player, Card card)
        {
            // The first card of a trick may be any card, so the player is not checked at all in
            // this case.
            if (numcards == 0) // Для первого хода все нормально
                return true;
            // Following suit is only required while the player still holds the led suit; a player
            // without it may discard anything.
            if (player.HaveSuit(suit)) // Если у игрока есть данная масть
            {
                if (card.Suit == suit) // Верно положили
                    return true;
                else
                    return false; // Плохо положили
            }
            else // Если нету, то можно любую класть
                return true;
        }

        // Анимирует рабочий стол
        private void AnimateDesk(Player player)
        {
            // While this flag is set, Draw takes the moving branch, which reads anipos, beganipos
            // and aniplayer set just below.
            isanimated = true;
            for (int i = 0; i < 3; i++)
                anicards[i] = cards[i];
            // These starting points match the seat positions used by PutCard and the static branch
            // of Draw, so the cards start moving from where they lay.
            anipos[0].X = 200; anipos[0].Y = 280;
            anipos[1].X = 290; anipos[1].Y = 180;
            anipos[2].X = 375; anipos[2].Y = 280;
            anipos[3].X = 290; anipos[3].Y = 390;

            beganipos[0].X = 200; beganipos[0].Y = 280;
            beganipos[1].X = 290; beganipos[1].Y = 180;
            beganipos[2].X = 375; beganipos[2].Y = 280;
            beganipos[3].X = 290; beganipos[3].Y = 390;

            aniplayer = player;
            // Five frames with Draw moving each card one fifth of the distance per call: from X
            // 200 to a player at X 700 is 100 per frame, ending at 700 if each Refresh draws the
            // desk once. Each frame blocks for 10 ms.
            for (int i = 0; i < 5; i++)
            {
                animationstep = i;
                Program.form1.Refresh();
                System.Threading.Thread.Sleep(10);
            }
            isanimated = false;
        }

        private Player aniplayer = null; // Игрок которому достались карты
        private Point[] anipos = new Point[4];
        private Point[] beganipos = new Point[4];
        private Card[] anicards = new Card[4];

        private int animationstep = 0; // Шаг анимации

        // Сделать ход ИИ
        public override void SetPlayerMove()
        {
            // Four cards mean the trick is complete; otherwise the turn simply passes on.
            if (numcards == 4) // Если все карты положили
            {
                {
                    // Repaints and pauses for 100 ms so the fourth card is shown before the trick
                    // is resolved.
                    Program.form1.Refresh();
                    System.Threading.Thread.Sleep(100);
                    // Определение игрока, который собирает фишки
                    if (suit == cards[0].Suit)
                    {
                        // firstplayer starts as the leader; each seat that followed the led suit
                        // with a higher FaceValue takes its place. Off-suit cards never win.
                        // Example: led suit hearts, seat 0 plays a ten, seat 2 a queen of hearts,
                        // seat 1 a higher spade; seat 2 wins.
                        if (firstplayer != 0)
                            if (cards[firstplayer].FaceValue < cards[0].FaceValue)
                                firstplayer = 0;
                    }
                    if (suit == cards[1].Suit)
                    {
                        if (firstplayer != 1)
                            if (cards[firstplayer].FaceValue < cards[1].FaceValue)
                                firstplayer = 1;
                    }
                    if (suit == cards[2].Suit)
                    {
                        if (firstplayer != 2)
                            if (cards[firstplayer].FaceValue < cards[2].FaceValue)
                                firstplayer = 2;
                    }
                    if (firstplayer != 3)
                        if (suit == cards[3].Suit)
                        {
                            if (cards[firstplayer].FaceValue < cards[3].FaceValue)
                                firstplayer = 3;
                        }

                    // Подсчет очков для 15 партий
                    switch (Program.form1.round)
                    {
                        // Если раунд №1
                        case 1:
                            // Наказываем игрока за каждую взятую
                            // карту из семейства Черви
                            Program.form1.players[firstplayer].Score[0] += 10;
                            // Score[6] is the running total for the deal; each round also adds the
                            // same amount to its own slot 0 to 4. Round 1 charges a flat 10 per
                            // trick taken.
                            Program.form1.players[firstplayer].Score[6] += 10;
                            break;
                        // Если раунд №2
                        case 2:
                            // Round 2 charges 10 for each Clubs card in the trick, so a trick with
                            // two Clubs adds 20.
                            foreach (Card c in cards)
                                if (c.Suit == Card.Suits.Clubs)
                                {
                                    // Если карта из деку схожа с одной картой из
                                    // семейства черви, то наказавыем игрока
                                    Program.form1.players[firstplayer].Score[1] += 10;
                                    Program.form1.players[firstplayer].Score[6] += 10;
                                }
                            break;
                        // Если раунд №3
                        case 3:
                            // Round 3 charges 25 for each Queen, so two Queens add 50.
                            foreach (Card c in cards)
                                if (c.FaceValue == Card.CardType.Queen)
                                {
                                    // Если карта из деку схожа с одной картой, окоторой
                                    // написано "Королева", то игрок наказывается
                                    Program.form1.players[firstplayer].Score[2] += 25;
                                    Program.form1.players[firstplayer].Score[6] += 25;
                                }
                            break;
                        // Если четвертый раунд
                        case 4:
                            // Round 4 charges 50 only for a card that is both a King and Clubs.
                            foreach (Card c in cards)
                                if (c.FaceValue == Card.CardType.King)
                                    if (c.Suit == Card.Suits.Clubs)
                                    { // Если встретилась карта <<Король - Бубны>>, то
                                      // игрок наказывается
                                        Program.form1.players[firstplayer].Score[3] += 50;
                                        Program.form1.players[firstplayer].Score[6] += 50;
                                    }
                            break;
                        // Если пятый раунд
                        case 5:
                            // Если игрок взял в данную дику больше всех взяток,
                            // то отрицательный счет
                            if (Program.form1.players[firstplayer].CurrentHand.Count == -1)
                            {
                                // Round 5 charges 50 only when the winner's CurrentHand.Count
                                // equals -1. Any round number outside 1 to 5 adds no points.
                                Program.form1.players[firstplayer].Score[4] += 50;
                                Program.form1.players[firstplayer].Score[6] += 50;
                            }
                            break;
                    }
                }
                // state is one-based, so the seat index of the trick winner is shifted by one.
                Program.form1.state = firstplayer + 1; // Устнановка игрока(розыгрыша)
                AnimateDesk(Program.form1.players[firstplayer]);
                // Clearing comes after the animation because Draw still reads cards while the
                // cards fly.
                ClearTable();
            }
            else
            {
                // state takes the one-based seat after the modulo before currentPlayer is
                // incremented: currentPlayer 2 gives state 3, then currentPlayer becomes 3.
                Program.form1.state = Program.form1.currentPlayer % 4 + 1; // Установка следующего игрока
                Program.form1.currentPlayer++;
            }
        }

        // Положить карту данным игроком
        public override bool PutCard(Player player, Card card)
        {
            if (CanMove(player, card))
            {
                // The first card of a trick fixes the led suit and makes its player the
                // provisional winner checked in SetPlayerMove.
                if (numcards == 0)
                {
                    suit = card.Suit;
                    firstplayer = player.Number;
                }
                if (player.Number == 0)
                {
                    // Each seat number 0 to 3 sets the animation end point to that seat's spot on
                    // the table before AnimateCard runs.
                    Program.form1.AnimationEndPos.X = 200;
                    Program.form1.AnimationEndPos.Y = 280;
                    Program.form1.AnimateCard(card, true, player);
                }
                if (player.Number == 1)
                {
                    Program.form1.AnimationEndPos.X = 290;
                    Program.form1.AnimationEndPos.Y = 180;
                    Program.form1.AnimateCard(card, true, player);
                }
                if (player.Number == 2)
                {
                    Program.form1.AnimationEndPos.X = 375;
                    Program.form1.AnimationEndPos.Y = 280;
                    Program.form1.AnimateCard(card, true, player);
                }
                if (player.Number == 3)
                {
                    Program.form1.AnimationEndPos.X = 290;
                    Program.form1.AnimationEndPos.Y = 390;
                    Program.form1.AnimateCard(card, true, player);
                }
                // The card is stored by seat number, not by play order, so cards[i] always belongs
                // to player i. A Number outside 0 to 3 would overflow the four-slot array.
                cards[player.Number] = card;
                numcards++;
                return true;
            }
            return false;
        }

        // Нарисовать все
        public override void Draw(Graphics drawingSurface)
        {
            Point endpoint = new Point();
            if (!isanimated)
            {
                for (int i = 0; i < 4; i++)
                {
                    endpoint.X = 200;
                    endpoint.Y = 280;
                    if (cards[0] != null)
                        cards[0].Draw(drawingSurface, endpoint, true, false, false);
                    endpoint.X = 290;
                    endpoint.Y = 180;
                    if (cards[1] != null)
                        cards[1].Draw(drawingSurface, endpoint, true, false, false);
                    endpoint.X = 375;
                    endpoint.Y = 280;
                    if (cards[2] != null)
                        cards[2].Draw(drawingSurface, endpoint, true, false, false);
                    endpoint.X = 290;
                    endpoint.Y = 390;
                    if (cards[3] != null)
                        cards[3].Draw(drawingSurface, endpoint, true, false, false);
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    // The step is a fifth of the distance from each card's starting point to the
                    // winner's location, using integer division, so leftovers under 5 pixels are
                    // lost. Example: 503 pixels gives 100 per step.
                    anipos[i].X = anipos[i].X + (aniplayer.location.X - beganipos[i].X) / 5;
                    anipos[i].Y = anipos[i].Y + (aniplayer.location.Y - beganipos[i].Y) / 5;
                    if (cards[i] != null)
                        cards[i].Draw(drawingSurface, anipos[i], true, false, false);
                }
            }
        }

        // Получить полное число очков в раздаче
        public override int GetTotalScore(int i)
        {
            // i is a one-based player index, and the total is read from Score[6].
            return Program.form1.players[i - 1].Score[6];
        }

        // Установить полное число очков в раздаче
        public override void SetTotalScore(int i, int score)
        {
            // The score passed in is added to the running total rather than replacing it.
            Program.form1.players[i - 1].Score[6] = score + Program.form1.players[i - 1].Score[6];
        }
    }
}
