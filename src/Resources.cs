using System.Drawing;

namespace Velvotec
{
    // The game's art (card faces and backs, the backgrounds) is missing: every id gets the same
    // blank placeholder image.
    static class Resources
    {
        private static Image blank;

        public static Image GetImage(string id)
        {
            if (blank == null)
            {
                blank = new Bitmap(Card.Width, Card.Height);
                using (Graphics graphics = Graphics.FromImage(blank))
                    graphics.Clear(Color.White);
            }
            return blank;
        }
    }
}
