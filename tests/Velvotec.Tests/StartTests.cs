/*
 * A first start in an empty folder asks the player's name and saves it in cards.ini with the
 * computer seats' names. It deals 13 cards to each seat and gives the lead to the seat holding the
 * two of clubs.
 */
using System.IO;
using Xunit;

namespace Velvotec.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartAsksTheNameShowsRound1AndDealsThirteenEach()
        {
            Form1 form = Game.Start();
            // The name dialog, titled Velvotec, comes before the Round 1 notice.
            Assert.Equal(new[] { "Velvotec", "Round 1" }, Game.Seen.ToArray());
            Assert.Equal("Ann", form.players[3].name);
            IniFile ini = new IniFile(Path.Combine(form._UserAppDataFolder, form._ApplicationName, "cards.ini"));
            Assert.Equal("Ann", ini.IniReadValue("Players", "P3"));
            Assert.Equal("Joe", ini.IniReadValue("Players", "P0"));
            foreach (Player player in form.players)
                Assert.Equal(13, player.CurrentHand.Count);
            // The holder of the two of clubs leads
            Player first = form.players[form.state - 1];
            Assert.Contains(first.CurrentHand.cards, card => card.Suit == Card.Suits.Clubs && card.FaceValue == Card.CardType.Two);
            Game.Close(form);
        }
    }
}
