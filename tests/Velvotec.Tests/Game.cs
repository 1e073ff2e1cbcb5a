using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Velvotec.Tests
{
    // Starts Form1 as Program.Main does, in a folder of its own for the INI, the language files
    // and the saved games, and answers the dialogs that it opens as a person would
    static class Game
    {
        public static readonly List<string> Seen = new List<string>(); // The titles of the dialogs answered
        private static readonly HashSet<Form> answered = new HashSet<Form>();
        private static Timer answering;
        private static readonly Stopwatch sinceStart = new Stopwatch();
        private static readonly string root = Path.Combine(Path.GetTempPath(), "velvotec-tests"); // The last run's folders

        // Clears the last run's folders. The test host reads no config of the game's: point the update
        // check where its App.config does
        static Game()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = typeof(Form1).Assembly.Location + ".config";
            ClientSettingsSection section = (ClientSettingsSection)ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None)
                .GetSection("applicationSettings/Velvotec.Properties.Settings");
            string name = "Velvotec_VelvotecWebVersion_VelvotecNewVersion";
            Properties.Settings.Default[name] = section.Settings.Get(name).Value.ValueXml.InnerText;
        }

        // A new Form1 in a new folder, or in the folder of an earlier one
        public static Form1 New(Form1 sameFolder = null)
        {
            Form1 form = new Form1();
            if (sameFolder == null)
            {
                string dir = Path.Combine(root, Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(dir, "Lang"));
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lang", "English.ini"), Path.Combine(dir, "Lang", "English.ini"));
                form._AppLocation = form._UserAppDataFolder = dir;
            }
            else
                form._AppLocation = form._UserAppDataFolder = sameFolder._AppLocation;
            form.timer1.Interval = 1000000; // The tests take the timer's steps themselves
            Program.form1 = form;
            return form;
        }

        // Shows the form, which runs the start (Form1_Shown), and waits until the cards are dealt
        public static Form1 Start(Form1 form, Func<Form, bool> answers = null)
        {
            Answer(answers ?? (dialog => Press(dialog, "OK", "No")));
            form.Show();
            Until(() => form.state != 0);
            sinceStart.Restart();
            return form;
        }

        // The first start of a new player, Ann
        public static Form1 Start()
        {
            return Start(New(), dialog => dialog is frm_Name ? Type(dialog, "Ann") && Press(dialog, "OK") : Press(dialog, "OK", "No"));
        }

        // From now on each new dialog goes to this answer, which returns true once it has acted
        public static void Answer(Func<Form, bool> answer)
        {
            Seen.Clear();
            if (answering != null)
                answering.Dispose();
            answering = new Timer();
            answering.Interval = 30;
            answering.Tick += delegate
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                    if (!(form is Form1) && form.Visible && !answered.Contains(form) && answer(form))
                    {
                        answered.Add(form);
                        Seen.Add(form.Text);
                    }
            };
            answering.Start();
        }

        public static void Until(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 60000, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        // Clicks the first of these buttons that the dialog has
        public static bool Press(Control dialog, params string[] texts)
        {
            foreach (string text in texts)
                foreach (Button button in All<Button>(dialog))
                    if (button.Text.Replace("&", "") == text)
                    {
                        // Later, so that the dialogs that the click opens are answered too
                        button.BeginInvoke(new MethodInvoker(button.PerformClick));
                        return true;
                    }
            return false;
        }

        // Selects the item of the dialog's list that has this text
        public static bool Choose(Control dialog, string text)
        {
            foreach (ListViewItem item in All<ListView>(dialog)[0].Items)
                item.Selected = item.Text == text;
            return true;
        }

        public static bool Type(Control dialog, params string[] texts)
        {
            List<TextBox> boxes = All<TextBox>(dialog);
            for (int i = 0; i < texts.Length; i++)
                boxes[i].Text = texts[i];
            return true;
        }

        public static List<T> All<T>(Control parent) where T : Control
        {
            List<T> found = new List<T>();
            foreach (Control control in parent.Controls)
            {
                if (control is T)
                    found.Add((T)control);
                found.AddRange(All<T>(control));
            }
            return found;
        }

        // Calls one of Form1's private handlers, as its menu item or the mouse would
        public static void Call(Form1 form, string handler, EventArgs e = null)
        {
            typeof(Form1).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(form, new object[] { form, e ?? EventArgs.Empty });
        }

        // Clicks the user's card i
        public static void Click(Form1 form, int i)
        {
            Player user = form.players[3];
            Call(form, "Form1_MouseClick", new MouseEventArgs(MouseButtons.Left, 1, user.location.X + i * Player.Spacing + 5, user.location.Y + 50, 0));
        }

        // Lets the user play the card that the computer would choose for it
        public static void PlayForUser(Form1 form)
        {
            Player user = form.players[3];
            Card card = user.GetCardForRound(form.round, form.desk);
            user.UnMark();
            Click(form, user.CurrentHand.cards.IndexOf(card));
        }

        // Waits until the update check of the last start (3 s after it) is over
        public static void AfterStartupCheck()
        {
            System.Threading.Thread.Sleep((int)Math.Max(0, 3500 - (sinceStart.IsRunning ? sinceStart.ElapsedMilliseconds : 3500)));
        }

        public static void Close(Form1 form)
        {
            Answer(dialog => Press(dialog, "No"));
            form.Close();
            form.Dispose();
        }
    }
}
