/*
 * Options, the player's name, saved games and the language are each changed through their menu
 * dialogs. Each is then checked again in a new Form1 that Game.New(form) starts in the same
 * folder, so the new form reads the INI and save files that the first one wrote.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Velvotec.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void OptionsAndChangeNameAreKeptInTheIniForTheNextStart()
        {
            Form1 form = Game.Start();
            Game.Answer(dialog =>
            {
                // The third radio button sets timer1 to 25 ms. The three text boxes take the names
                // of seats 0 to 2.
                Game.All<RadioButton>(dialog)[2].Checked = true;
                return Game.Type(dialog, "West", "North", "East") && Game.Press(dialog, "OK");
            });
            Game.Call(form, "optionsToolStripMenuItem_Click");
            Assert.Equal(25, form.timer1.Interval);
            Assert.Equal("North", form.NpcPlayer2);
            // An empty name is not taken: the dialog stays open for the next try
            int tries = 0;
            // The first try types an empty name, presses OK and returns false. The dialog stays
            // open and is answered again on the next tick, this time with Bea.
            Game.Answer(dialog => Game.Type(dialog, tries++ == 0 ? "" : "Bea") && Game.Press(dialog, "OK") && tries > 1);
            Game.Call(form, "changeNameToolStripMenuItem_Click");
            Assert.Equal(2, tries);
            Assert.Equal("Bea", form.players[3].name);
            Game.Close(form);

            Form1 next = Game.Start(Game.New(form));
            // Only the Round 1 notice appears, because the name is read back rather than asked.
            Assert.Equal(new[] { "Round 1" }, Game.Seen.ToArray());
            Assert.Equal(new[] { "West", "North", "East", "Bea" }, next.players.Select(player => player.name).ToArray());
            Game.Close(next);
        }

        // The hands, the cards on the desk and the round
        private static string Deal(Form1 form)
        {
            return string.Join("|", form.players.Select(player => string.Join(",", player.CurrentHand.cards.Select(card => card.Suit + " " + card.FaceValue))))
                + "|" + form.desk.numcards + "|" + form.round;
        }

        [Fact]
        public void AGameSavedMidRoundLoadsBackFromTheMenuAndAtTheNextStart()
        {
            Form1 form = Game.Start();
            // The game steps on to the user's turn, plays once and steps to the user's next turn,
            // so the snapshot is taken mid-round.
            while (form.state != 4)
                form.A1((int)TimerState.TIMEOUT);
            Game.PlayForUser(form);
            while (form.state != 4)
                form.A1((int)TimerState.TIMEOUT);
            string saved = Deal(form);
            Game.Answer(dialog => Game.Press(dialog, "Yes", "OK"));
            Game.Call(form, "saveGameToolStripMenuItem_Click");
            // This handler is public and is called directly. The fresh deal must differ from the
            // snapshot.
            form.newGameToolStripMenuItem_Click(form, null);
            Assert.NotEqual(saved, Deal(form));
            Game.Call(form, "loadGameToolStripMenuItem_Click");
            Assert.Equal(saved, Deal(form));
            // Loading also brings back the user's turn.
            Assert.Equal(4, form.state);

            // Closing the window offers to save: Cancel keeps it open, Yes saves and closes
            string file = Path.Combine(form._AppLocation, "Ann.dat");
            // The file is removed first, so its presence later shows that the Yes on closing wrote
            // it.
            File.Delete(file);
            Game.Answer(dialog => Game.Press(dialog, "Cancel"));
            form.Close();
            Assert.True(form.Visible);
            Game.Answer(dialog => Game.Press(dialog, "Yes"));
            form.Close();
            Assert.True(File.Exists(file));

            // The save file in the shared folder makes the start offer Load Game, and Yes restores
            // the snapshot.
            Form1 next = Game.Start(Game.New(form), dialog => Game.Press(dialog, "Yes", "OK"));
            Assert.Equal(new[] { "Load Game", "Round 1" }, Game.Seen.ToArray());
            Assert.Equal(saved, Deal(next));
            Game.Close(next);
        }

        [Fact]
        public void ASecondLanguageFileRetitlesTheMenusAndAMissingOneFallsBackToEnglish()
        {
            Form1 form = Game.Start();
            string german = Path.Combine(form._AppLocation, "Lang", "Deutsch.ini");
            // Path.ChangeExtension(german, null) drops .ini and leaves ...\Lang\Deutsch. The
            // Replace turns that into ...\Lang\English.ini, so the copy differs from English.ini
            // only in its B1 entry.
            File.WriteAllText(german, File.ReadAllText(Path.ChangeExtension(german, null).Replace("Deutsch", "English.ini")).Replace("B1=&New game", "B1=&Neues Spiel"));
            string[] listed = null;
            Game.Answer(dialog =>
            {
                // The combo box lists the language files by name, without .ini.
                ComboBox box = Game.All<ComboBox>(dialog)[0];
                listed = box.Items.Cast<string>().OrderBy(name => name).ToArray();
                box.Text = "Deutsch";
                return Game.Press(dialog, "OK");
            });
            Game.Call(form, "changeLanguageToolStripMenuItem_Click");
            Assert.Equal(new[] { "Deutsch", "English" }, listed);
            Assert.Equal("&Neues Spiel", ((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems[0].Text);
            Game.Close(form);

            File.Delete(german);
            Form1 next = Game.Start(Game.New(form));
            // With Deutsch.ini gone, the start reports an Error and writes English back as the
            // default language in cards.ini.
            Assert.Equal(new[] { "Error", "Round 1" }, Game.Seen.ToArray());
            Assert.Equal("English", new IniFile(Path.Combine(form._UserAppDataFolder, form._ApplicationName, "cards.ini")).IniReadValue("Language", "Default"));
            Game.Close(next);
        }

        [Fact]
        public void AboutShowsTheProductAndItsVersion()
        {
            string shown = null;
            Game.Answer(dialog => (shown = ((DialogForm)dialog).label1.Text) != null && Game.Press(dialog, "OK"));
            Game.Call(Game.New(), "aboutToolStripMenuItem_Click");
            // Version.ToString(3) keeps the major, minor and build numbers.
            Assert.Equal("Velvotec " + typeof(Form1).Assembly.GetName().Version.ToString(3), shown);
        }
    }
}
