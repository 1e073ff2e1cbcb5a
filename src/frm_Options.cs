/*
 * Shows three speed buttons and three name boxes, filled from Form1's timer1 interval and the
 * computer players' names. OK writes both back to Form1 and saves them through WriteToIni. The
 * speed is kept only as the timer's interval, and each button maps to it by its index in
 * intervals.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velvotec
{
    // The play speed and the computer players' names
    public class frm_Options : DialogForm
    {
        public GroupBox groupBox1 = new GroupBox();
        public GroupBox groupBox2 = new GroupBox();
        public RadioButton radioButton1 = new RadioButton();
        public RadioButton radioButton2 = new RadioButton();
        public RadioButton radioButton3 = new RadioButton();
        private TextBox[] names = new TextBox[3];
        private static readonly int[] intervals = { 400, 100, 25 }; // timer1's interval for Slow, Normal, Fast

        public frm_Options()
        {
            RadioButton[] speeds = { radioButton1, radioButton2, radioButton3 };
            for (int i = 0; i < 3; i++)
            {
                speeds[i].SetBounds(10, 20 + i * 30, 110, 24);
                // A button is checked only when the interval equals its value exactly, so an
                // interval of any other value leaves none checked.
                speeds[i].Checked = Program.form1.timer1.Interval == intervals[i];
                groupBox1.Controls.Add(speeds[i]);
                names[i] = new TextBox();
                names[i].SetBounds(10, 20 + i * 30, 180, 24);
                names[i].Text = Program.form1.players[i].name;
                groupBox2.Controls.Add(names[i]);
            }
            groupBox1.SetBounds(0, 0, 130, 116);
            groupBox2.SetBounds(140, 0, 200, 116);
            Panel panel = new Panel();
            panel.Size = new Size(340, 116);
            panel.Controls.Add(groupBox1);
            panel.Controls.Add(groupBox2);
            // btnOK keeps the OK DialogResult from DialogForm, so the dialog still closes after
            // this handler; Cancel skips the handler and changes nothing.
            btnOK.Click += new EventHandler(btnOK_Click);
            Arrange(panel);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Form1 form = Program.form1;
            // Seats 0 to 2 are the computers, and each name goes both to the seat and to Form1's
            // NpcPlayer field; the user's seat 3 is named in frm_Name.
            form.NpcPlayer1 = form.players[0].name = names[0].Text;
            form.NpcPlayer2 = form.players[1].name = names[1].Text;
            form.NpcPlayer3 = form.players[2].name = names[2].Text;
            // Slow gives index 0 (400), Fast gives 2 (25), and Normal or no checked button gives 1
            // (100).
            form.timer1.Interval = intervals[radioButton1.Checked ? 0 : radioButton3.Checked ? 2 : 1];
            form.WriteToIni();
        }
    }
}
