/*
 * Drives Form1's appearance menu items end to end. Each test starts a game and hands Game.Answer a
 * callback that picks an entry and presses a button in the dialog. It then calls the menu handler
 * by name and checks the form or the cards afterwards.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Velvotec.Tests
{
    public class AppearanceTests
    {
        [Fact]
        public void BackgroundOffersItsNamesUnderItsOwnTitle()
        {
            Form1 form = Game.Start();
            string[] listed = null;
            foreach (string choice in new[] { "Background_Rustic", "Blank" })
            {
                Game.Answer(dialog =>
                {
                    listed = Game.All<ListView>(dialog)[0].Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
                    return Game.Choose(dialog, choice) && Game.Press(dialog, "OK");
                });
                Game.Call(form, "BackgroundToolStripMenuItem_Click");
                // Each pass must show exactly one dialog, under the background dialog's own title.
                Assert.Equal(new[] { "Choose Background" }, Game.Seen.ToArray());
                Assert.Equal(choice == "Blank", form.BackgroundImage == null);
            }
            // The list shows Form1.Background's names in order, since frm_ChangeBackground fills
            // it through ListOf.
            Assert.Equal(new[] { "Background", "Background_Rustic", "Blank" }, listed);
            Game.Close(form);
        }

        [Fact]
        public void TheChosenDeckIsTheBackOfTheComputersCardsAndCancelKeepsIt()
        {
            Form1 form = Game.Start();
            foreach (string button in new[] { "OK", "Cancel" })
            {
                Game.Answer(dialog => Game.Choose(dialog, button == "OK" ? "Rustic" : "Plain") && Game.Press(dialog, button));
                Game.Call(form, "changeAppearanceToolStripMenuItem_Click");
                // On the second pass Cancel picked Plain, yet the backs must stay Rustic from the
                // first pass's OK.
                Assert.All(form.players[0].CurrentHand.cards, card => Assert.Equal(Shoe.Backs.Rustic, card.Back));
            }
            Assert.Equal(Shoe.Backs.Plain, Shoe.GetByName("Plain"));
            // Unlike Enum.Parse, which throws on an unknown name, GetByName gives Classic.
            Assert.Equal(Shoe.Backs.Classic, Shoe.GetByName("Unknown"));
            Game.Close(form);
        }
    }
}
