// Stand-in for the outside licensing library that Form1_Shown calls. Its server can't be had
// here, so this stand-in always refuses: every RegStart answers "not licensed".
namespace LicenseControl
{
    public static class Reg
    {
        public static bool RegStart(string appId, int version)
        {
            return false;
        }
    }
}
