/*
 * Creates the single main window, keeps it in form1 so the other classes reach the game through
 * Program.form1, and runs it.
 */
using System;
using System.Windows.Forms;

namespace Velvotec
{
    static class Program
    {
        public static Form1 form1;

        [STAThread]
        static void Main()
        {
            form1 = new Form1();
            Application.Run(form1);
        }
    }
}
