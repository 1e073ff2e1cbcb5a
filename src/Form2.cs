using System.Drawing;
using System.Windows.Forms;

namespace Velvotec
{
    // The rules of a round, shown before it is dealt
    public class Form2 : DialogForm
    {
        private Label info = new Label();

        public Form2() : base(false)
        {
            info.Size = new Size(320, 40);
            Arrange(info);
        }

        public void SetInfo(string text)
        {
            info.Text = text;
        }
    }
}
