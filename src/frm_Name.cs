using System;
using System.Windows.Forms;

namespace Velvotec
{
    // The user's name: asked at the start (mode 0) or changed from the menu (mode 1)
    public class frm_Name : DialogForm
    {
        public Button btnQuit;
        private TextBox textBox1 = new TextBox();
        private int mode;

        public frm_Name(int mode)
        {
            this.mode = mode;
            btnQuit = btnCancel;
            btnOK.DialogResult = DialogResult.None;
            btnOK.Click += new EventHandler(btnOK_Click);
            btnQuit.Click += new EventHandler(btnQuit_Click);
            textBox1.Width = 260;
            textBox1.Text = Program.form1.players[3].name;
            Arrange(textBox1);
        }

        // An empty name is not taken; the start writes the INI itself, the menu writes it here
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim().Length < 1)
                return;
            Program.form1.players[3].name = textBox1.Text.Trim();
            if (mode == 1)
                Program.form1.WriteToIni();
            DialogResult = DialogResult.OK;
        }

        // Quit at the start ends the program; from the menu it only cancels
        private void btnQuit_Click(object sender, EventArgs e)
        {
            if (mode == 0)
                Environment.Exit(0);
        }
    }
}
