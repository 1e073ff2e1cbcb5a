using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velvotec
{
    // The end of the Quabala: the user's place, the points won or lost, the game score, and the
    // ways on
    public class frmPlayerScore : Form
    {
        public frmPlayerScore(string message, string scoreMessage, int gameScore)
        {
            Form1 form = Program.form1;
            bool over = gameScore <= 0;
            Text = over ? form.db_PlayerScore_GameOverHeader : form.db_PlayerScore_Header;
            Label info = new Label();
            info.SetBounds(12, 12, 440, 60);
            info.Text = message + "\n" + scoreMessage + (over ? " " + form.db_PlayerScore_GameOver : "") + "\n" + form.db_Score_A2 + " " + gameScore;
            Controls.Add(info);
            AddButton(form.db_PlayerScore_NextRound, 0, new EventHandler(NextRound)).Enabled = !over;
            AddButton(form.db_PlayerScore_NewGame, 1, new EventHandler(NewGame));
            AddButton(form.db_PlayerScore_SaveExit, 2, new EventHandler(SaveExit));
            AddButton(form.db_PlayerScore_Exit, 3, new EventHandler(ExitGame));
            ClientSize = new Size(464, 122);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false; // The game goes on only through the buttons
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        private Button AddButton(string text, int i, EventHandler click)
        {
            Button button = new Button();
            button.SetBounds(12 + i * 112, 84, 104, 26);
            button.Text = text;
            button.UseMnemonic = false;
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        // Rounds 1-6 again: the game scores stay, the round scores start anew
        private void NextRound(object sender, EventArgs e)
        {
            foreach (Player player in Program.form1.players)
                player.Score = new int[7];
            Program.form1.round = 1;
            Close();
            Program.form1.StartRound(1);
        }

        private void NewGame(object sender, EventArgs e)
        {
            Program.form1.newGameToolStripMenuItem_Click(sender, e);
            if (Program.form1.round == 1)
                Close();
        }

        private void SaveExit(object sender, EventArgs e)
        {
            Program.form1.exitToolStripMenuItem_Click(sender, e);
            if (Program.form1.IsDisposed)
                Environment.Exit(0); // Application.Exit in a modal dialog ends only its loop under Mono
        }

        private void ExitGame(object sender, EventArgs e)
        {
            Form1 form = Program.form1;
            if (MessageBox.Show(form.db_PlayerScore_ExitWoSave, form.db_PlayerScore_Exit_2, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                Environment.Exit(0); // Past Form1_Closing, which would offer to save
        }
    }
}
