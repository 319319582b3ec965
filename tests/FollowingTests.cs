/*
 * Plays the following test from scripted runs and checks the logged directions, accuracies and
 * linearities against the score text, the locus labels and the files saved under YOUR_RECORD. Game
 * builds each script, and Logged pulls the numbers for one log name out of the captured output.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>The following test (追視): creatures run out in shuffled directions and are followed.</summary>
    public class FollowingTests
    {
        /// <summary>
        /// The count picks the FollowTarget option, and the pointer step fills the play; one print
        /// per locus label follows the right-arrow page change.
        /// </summary>
        static string Game(int count, string pointer)
        {
            return PlayerRun.AcceptLicence + "click OptionBtn\nclick FollowTarget" + count + "Btn\nclick OptionBackBtn\n" +
                "click FollowingTestBtn\nwait 0.5\nkey X\nwait 6\n" + pointer + "\nwait 6\n" +
                "print ScoreText_Following\nprint ScoreText_3\nprint RadarChartCanvas_Following\nkey RightArrow\nprint ParamCanvas_Following\n" +
                string.Concat(Enumerable.Range(1, count).Select(i => "print NumOfGazeFollowLocus(Clone)#" + i + "\n")) + "quit";
        }

        /// <summary>
        /// Reads every "name : number" value in output order, parsed with the invariant culture so
        /// a dot is the decimal mark.
        /// </summary>
        static List<float> Logged(string output, string name)
        {
            return Regex.Matches(output, name + @" : (-?[0-9.E-]+)").Cast<Match>().Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToList();
        }

        [Fact]
        public void EachCreatureRunsOnceInAShuffledDirectionAndTrackingScoresAboveAStillPointer()
        {
            using (PlayerRun run = new PlayerRun())
            {
                string output = run.Run(Game(5, "track GazeFollowObject(Clone) 45"));
                // Five directions split the circle into 72-degree steps; only the order in which
                // they are played is shuffled.
                List<float> played = Logged(output, "createRot").Take(5).ToList();
                Assert.Equal(new float[] { 0, 72, 144, 216, 288 }, played.OrderBy(r => r));
                // Each locus label (directions in order 0, 72, ...) tells when its direction was played.
                for (int i = 0; i < 5; i++)
                    Assert.Equal((played.IndexOf(i * 72) + 1).ToString(), run.Printed("NumOfGazeFollowLocus(Clone)#" + (i + 1)));
                List<float> tracked = Logged(output, "Accuracy");
                Assert.All(tracked, a => Assert.True(a > 0.3f));
                Assert.StartsWith("スコア : ", run.Printed("ScoreText_Following"));
                Assert.Equal(run.Printed("ScoreText_Following"), run.Printed("ScoreText_3"));
                Assert.Equal("canvas enabled True", run.Printed("ParamCanvas_Following"));
                Assert.Equal(3, run.Files("YOUR_RECORD/GazeData", "*_Following_*.png").Length);
                Assert.Single(run.Files("YOUR_RECORD/GazeFollowing", "Result-*.pdf"));
                string[] csv = File.ReadAllLines(run.Files("YOUR_RECORD/GazeFollowing", "GazeFollow_*.csv").Single());
                // The rows after the "ObjectNumber,Linarity,Accuracy" header must start with
                // object numbers 1 to 5 in order.
                Assert.Equal("1,2,3,4,5", string.Join(",", csv.SkipWhile(l => l != "ObjectNumber,Linarity,Accuracy").Skip(1).Take(5).Select(l => l.Split(',')[0])));

                // A pointer left still, far from the runs: every distance is past the maximum. A second
                // game after the title scores afresh.
                string still = Game(3, "mouse 100 100\nwait 30");
                // Replacing quit sends the first game back to the title, and the second copy drops
                // the licence prefix so that it begins with the option click; two games of three
                // creatures yield six log values.
                output = run.Run(still.Replace("quit", "key T\nwait 0.5\n") + still.Substring(PlayerRun.AcceptLicence.Length));
                Assert.Equal(new float[] { 0, 0, 0, 0, 0, 0 }, Logged(output, "Accuracy"));
                Assert.Equal(new float[] { 1, 1, 1, 1, 1, 1 }, Logged(output, "Linearity"));
                Assert.Equal("スコア : 50.00", run.Printed("ScoreText_Following"));
                Assert.Equal("スコア : 50.00", run.Printed("ScoreText_3"));
            }
        }
    }
}
