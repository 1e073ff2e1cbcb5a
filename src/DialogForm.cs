using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velvotec
{
    // The frame of the game's small dialogs: label1 on top, the dialog's own control under it,
    // OK (and Cancel) at the bottom
    public class DialogForm : Form
    {
        public Label label1 = new Label();
        public Button btnOK = new Button();
        public Button btnCancel = new Button();

        protected DialogForm(bool cancel = true)
        {
            label1.AutoSize = true;
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOK;
            CancelButton = cancel ? btnCancel : btnOK;
            Controls.Add(label1);
            Controls.Add(btnOK);
            if (cancel)
                Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        // Puts the dialog's own control under the label, the buttons under it, and fits the form
        protected void Arrange(Control body)
        {
            Controls.Add(body);
            label1.Location = new Point(12, 12);
            body.Location = new Point(12, 40);
            btnCancel.SetBounds(body.Right - 100, body.Bottom + 12, 100, 26);
            btnOK.SetBounds((Controls.Contains(btnCancel) ? btnCancel.Left - 8 : body.Right) - 100, btnCancel.Top, 100, 26);
            ClientSize = new Size(body.Right + 12, btnOK.Bottom + 12);
        }

        // A list to choose one of an enum's names from
        protected static ListView ListOf(Type names)
        {
            ListView list = new ListView();
            list.View = View.List;
            list.MultiSelect = false;
            list.HideSelection = false;
            list.Size = new Size(260, 100);
            foreach (string name in Enum.GetNames(names))
                list.Items.Add(name);
            return list;
        }
    }
}
