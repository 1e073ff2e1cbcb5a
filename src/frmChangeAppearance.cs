using System.Windows.Forms;

namespace Velvotec
{
    // The choice of the card deck whose back face-down cards show
    public class frmChangeAppearance : DialogForm
    {
        public ListView lstvCardDeck = ListOf(typeof(Shoe.Backs));

        public frmChangeAppearance()
        {
            Arrange(lstvCardDeck);
        }
    }
}
