using System.Windows.Forms;

namespace Velvotec
{
    // The choice of the language file; Form1 lists Lang\*.ini in comboBox1
    public class frm_Languages : DialogForm
    {
        public ComboBox comboBox1 = new ComboBox();

        public frm_Languages(string lang)
        {
            comboBox1.Width = 260;
            comboBox1.Text = lang;
            Arrange(comboBox1);
        }
    }
}
