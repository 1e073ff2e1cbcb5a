/*
 * Shows the product's name and version, read through Application, with OK alone; an empty
 * 240-pixel panel gives Arrange a body to size the dialog by.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Velvotec
{
    // The product's name and version
    public class frmAbout : DialogForm
    {
        public frmAbout() : base(false)
        {
            Text = Application.ProductName;
            label1.Text = Application.ProductName + " " + Application.ProductVersion;
            Arrange(new Panel { Size = new Size(240, 0) });
        }
    }
}
