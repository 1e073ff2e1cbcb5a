using System.Windows.Forms;

namespace Velvotec
{
    // The choice of the table's background
    public class frm_ChangeBackground : DialogForm
    {
        public ListView lstvBackground = ListOf(typeof(Form1.Background));

        public frm_ChangeBackground()
        {
            Arrange(lstvBackground);
        }
    }
}
