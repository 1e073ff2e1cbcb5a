using System.Drawing;
using System.Windows.Forms;

namespace Velvotec
{
    // The score table: a row a round played, the totals and the places, a column a player
    public class frmCurrentGame : DialogForm
    {
        private ListView table = new ListView();

        // At the end of a round, with the button that goes on to the next
        public frmCurrentGame(int round) : this(round, 0)
        {
            Text = Program.form1.db_Score_A1;
            btnOK.Text = Program.form1.Current_Game_A6;
        }

        // The game so far, the round in progress included
        public frmCurrentGame(int round, int mode) : base(false)
        {
            Form1 form = Program.form1;
            string[] rounds = { form.db_Score_A3, form.db_Score_A4, form.db_Score_A5, form.db_Score_A6, form.db_Score_A7, form.db_Score_A8 };
            string[] places = { form.Current_Game_A2, form.Current_Game_A3, form.Current_Game_A4, form.Current_Game_A5 };
            Player[] players = form.players;
            Text = form.Current_Game_A1;
            table.View = View.Details;
            table.Columns.Add(form.db_Score_A0, 100);
            foreach (Player player in players)
                table.Columns.Add(player.name, 100);
            for (int r = 0; r <= round; r++)
            {
                ListViewItem row = table.Items.Add(r < round ? rounds[r] : form.db_Score_A2);
                foreach (Player player in players)
                    row.SubItems.Add(player.Score[r < round ? r : 6].ToString());
            }
            ListViewItem place = table.Items.Add("");
            foreach (Player player in players)
                place.SubItems.Add(places[Form1.GetRank(player.Number + 1, players[0].Score[6], players[1].Score[6], players[2].Score[6], players[3].Score[6]) - 1]);
            Arrange(table);
        }

        // Fits the form to the table's columns and rows
        public void setHorizontalFormSize()
        {
            table.Size = new Size(table.Columns.Count * 100 + 4, (table.Items.Count + 1) * 20 + 10);
            Arrange(table);
        }
    }
}
