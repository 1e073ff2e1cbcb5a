/*
 * A local UpdateServer on port 8731 announces a given version. The test checks that the web
 * service relays that version and that the menu's update check asks to upgrade only for a newer
 * one. It then checks again with the server stopped.
 */
using UpdateService;
using Velvotec.VelvotecWebVersion;
using Xunit;

namespace Velvotec.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void CheckForUpdatesAsksToUpgradeOnlyWhenTheServiceHasANewerVersionAndSurvivesItsAbsence()
        {
            // This lets the update check of an earlier start finish, so that its dialog does not
            // mix with these.
            Game.AfterStartupCheck();
            Form1 form = Game.New();
            string version = typeof(Form1).Assembly.GetName().Version.ToString(3);
            foreach (string latest in new[] { "9.9.9", version })
            {
                UpdateServer server = new UpdateServer(latest, 8731);
                server.Start();
                try
                {
                    Assert.Equal(latest, new VelvotecNewVersion().CheckVersion(version, "test"));
                    bool asked = false;
                    // asked is true only when the dialog has a No button, which is the upgrade
                    // question. Any other dialog is closed with OK.
                    Game.Answer(dialog => (asked = Game.Press(dialog, "No")) || Game.Press(dialog, "OK"));
                    Game.Call(form, "checkForUpdatesToolStripMenuItem_Click");
                    Assert.Equal(latest == "9.9.9", asked);
                    Assert.Equal(new[] { "Velvotec" }, Game.Seen.ToArray());
                }
                finally
                {
                    server.Stop();
                }
            }
            // With the service gone, the check says why it failed, and the game goes on
            Game.Answer(dialog => Game.Press(dialog, "OK"));
            Game.Call(form, "checkForUpdatesToolStripMenuItem_Click");
            Assert.Equal(new[] { "Velvotec" }, Game.Seen.ToArray());
        }
    }
}
