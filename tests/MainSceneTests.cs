using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>The dwell kana keyboard (MainScene) and the subject number kept across scenes.</summary>
    public class MainSceneTests
    {
        [Fact]
        public void AKanaKeyEntersItsKanaIntoTheWordAndTheLogAndEscKeepsTheSubjectNumber()
        {
            using (PlayerRun run = new PlayerRun())
            {
                string output = run.Run(PlayerRun.AcceptLicence + "click OptionBtn\nselect TextInputDataDropdown 1\nselect LoopCountSlider 1\nclick OptionBackBtn\n" +
                    "type not 0042\nmouse 5 5\nrightclick\nwait 0.5\nkey X\nwait 6\npoint I\nwait 1.1\nmouse 5 5\nprint InputText\n" +
                    "point WordPanel(Clone)#23\nwait 1.3\nmouse 5 5\nwait 0.5\nkey Escape\nwait 0.5\nprint not\nquit");
                Assert.Contains("Scenes: TitleScene, MainScene", output);
                Assert.Equal("<mspace=1em>い", run.Printed("InputText"));
                string[] csv = File.ReadAllLines(run.Files("YOUR_RECORD/WordPad", "Word_*.csv").Single());
                Assert.StartsWith("い,い,", csv[1]);
                Assert.StartsWith("ぬ,ぬ,", csv[2]);
                Assert.Equal("0042", run.Printed("not"));
            }
        }

        [Fact]
        public void AKeyEntersOncePerSecondOfDwellPausesAndHoBuzzesWithNoPortOpen()
        {
            using (PlayerRun run = new PlayerRun())
            {
                // ほ is not in the word: each entry is counted in the input list only.
                string output = run.Run(PlayerRun.AcceptLicence + "mouse 5 5\nrightclick\nwait 0.5\nkey X\nwait 6\n" +
                    "point HO\nwait 0.9\nmouse 5 5\nwait 0.1\npoint HO\nwait 0.5\nprint HOSlider\nwait 0.6\nprint HOSlider\nwait 0.5\nprint HOSlider\nwait 1.5\nmouse 5 5\nquit");
                Assert.Contains("SerialManager: no port", output);
                // The slider fills while dwelling, and stays empty after the entry through the pause.
                string[] slider = run.Lines().Where(l => l.StartsWith("HOSlider: ")).Select(l => l.Substring(10).Split(' ')[0]).ToArray();
                Assert.InRange(float.Parse(slider[0], System.Globalization.CultureInfo.InvariantCulture), 0.45f, 0.55f);
                Assert.Equal(new[] { "0", "0" }, slider.Skip(1));
                // A leave before a second passes enters nothing; 2.6 s more of dwell enter twice, the second after the 1 s pause.
                Assert.Equal(new[] { "countList : 1", "countList : 2" }, Regex.Matches(output, "countList : \\d+").Cast<Match>().Select(m => m.Value));
            }
        }
    }
}
