using System.IO;
using Xunit;

namespace Tests
{
    public class TitleTests
    {
        [Fact]
        public void LicencePromptBlocksTheTitleUntilYThenStaysHidden()
        {
            PlayerRun run = new PlayerRun();
            string output = run.Run("click GazeTestBtn\nwait 0.2\n" + PlayerRun.AcceptLicence + "wait 0.1\nquit\n");
            Assert.DoesNotContain("GazeTestScene", output);
            string[] lines = File.ReadAllLines(run.PathOf("Player_Data/StreamingAssets/LicenceAccept.txt"));
            Assert.Equal("OK", lines[0]);
            Assert.StartsWith("Date:", lines[1]);
            Assert.Contains(lines, l => l.StartsWith("Memory:"));
        }
    }
}
