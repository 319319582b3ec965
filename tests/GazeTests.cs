/*
 * Plays the gaze test from scripted runs and checks the numbers it writes: the skill and
 * calculation rows of the result CSV, logged values, printed UI texts, the ranking file, PNG
 * images and the PDF. Dwell builds repeated point-and-wait steps at a fixed pixel offset, so the
 * expected accuracies follow from that offset. The ranking test rewrites RankingData.inf between
 * games to place the new score among higher, equal and lower rows.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>The gaze test (注視): targets, scores, logs, ranking, heat maps and PDF.</summary>
    public class GazeTests
    {
        const string Start = PlayerRun.AcceptLicence + "type InputPlayerName taro\n";
        const string Countdown = "click GazeTestBtn\nwait 0.5\nkey X\nwait 6\n";

        /// <summary>
        /// Seconds are written with the invariant culture so that 1.4 stays "1.4" in the script
        /// under a comma-decimal culture.
        /// </summary>
        static string Dwell(string target, int count, string offset, float seconds)
        {
            return string.Concat(Enumerable.Repeat("point " + target + " " + offset + "\nwait " + seconds.ToString(CultureInfo.InvariantCulture) + "\n", count));
        }

        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        [Fact]
        public void FifteenTargetsScoreThePointerPathAndWriteEveryOutput()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.StartServer();
                run.Run(Start + Countdown + Dwell("Target(Clone)", 15, "5 -3", 1.4f) +
                    "wait 8\nprint ScoreText_2\nprint TimeText\nprint ParamImage\nprint OrderOfGazeText#1\nprint LineCanvas\n" +
                    "click GraphRightBtn\nclick GraphRightBtn\nprint GraphTitleText\nclick GraphLeftBtn\nprint GraphLeftBtn\n" +
                    "key RightArrow\nprint LinearityText\nprint StabilityText\nkey RightArrow\nprint GazeCanvas\nkey R\nwait 0.2\nkey T\nwait 0.2\nprint TitleText\nquit");

                string[] csv = File.ReadAllLines(run.Files("YOUR_RECORD/GazeTest", "Gaze_*.csv").Single());
                // Cells are read by fixed row and column: row 5 holds the skills, and row 8 holds
                // the values whose column 8 serves as size and column 5 as the score.
                string[] skills = csv[5].Split(',');
                // Every dwell holds still 5 px right and 3 px below each target's centre.
                Assert.Equal("1", skills[1]);
                float size = Number(csv[8].Split(',')[8]);
                // Each dwell sits sqrt(5²+3²) = sqrt(34) ≈ 5.83 px from centre, so the expected
                // value is the remaining share of size; with size 100 it is about 0.9417.
                Assert.Equal((size - (float)Math.Sqrt(34)) / size, Number(skills[2]), 4);
                Assert.Equal("1", csv.First(l => l.StartsWith("Object_8,")).Split(',')[1]);
                string[] calc = csv[8].Split(',');
                Assert.Equal("18", calc[7]);
                Assert.Equal(csv.Count(l => l.StartsWith("Object_")), 15);
                // MinDis and TotalDis are read from the log, and skills[4] must be their ratio
                // capped at 1; for example, 300 over 400 gives 0.75.
                Match pd = Regex.Match(run.Output, @"MinDis : ([0-9.]+), TotalDis : ([0-9.]+)");
                Assert.Equal(Math.Min(1f, Number(pd.Groups[1].Value) / Number(pd.Groups[2].Value)), Number(skills[4]), 4);

                string score = calc[5];
                Assert.Equal("スコア : " + score, run.Printed("ScoreText_2"));
                Assert.StartsWith("タイム : ", run.Printed("TimeText"));
                Assert.Equal(5, run.Printed("ParamImage").Split(',').Length);
                Assert.Equal("1", run.Printed("OrderOfGazeText#1"));
                Assert.Contains("sprite 1920x1080", run.Printed("LineCanvas"));
                Assert.Equal("100.0%", run.Printed("StabilityText"));
                Assert.Equal("Accuraty", run.Printed("GraphTitleText"));
                Assert.Contains("enabled True", run.Printed("GraphLeftBtn"));
                Assert.Equal("canvas enabled True", run.Printed("GazeCanvas"));
                Assert.Contains("Scenes: GazeTestScene, GazeTestScene", run.Output);
                Assert.Matches(@"TotalScore = \d+\.\d{3}", run.Output);
                Assert.Contains("POST /eyemot/research/GazeTestGame/", run.Output);
                Assert.NotNull(run.Printed("TitleText"));

                string[] ranking = File.ReadAllLines(run.PathOf("YOUR_RECORD/RankingData.inf"));
                Assert.Equal("taro", ranking[1].Split(',')[0]);
                Assert.Equal(Number(score), Number(ranking[1].Split(',')[1]), 2);
                Assert.Equal(3, run.Files("YOUR_RECORD/GazeData", "*_Gaze_*.png").Length);
                Assert.Single(run.Files("YOUR_RECORD/GazeData", "GazeData_*.csv"));
                // The PDF is scanned as ASCII text; \b keeps /Pages from matching, so exactly two
                // page objects and at least two images are required.
                string pdf = Encoding.ASCII.GetString(File.ReadAllBytes(run.Files("YOUR_RECORD/GazeTest", "Result-*.pdf").Single()));
                Assert.Equal(2, Regex.Matches(pdf, @"/Type\s*/Page\b").Count);
                Assert.True(Regex.Matches(pdf, @"/Subtype\s*/Image").Count >= 2);
            }
        }

        [Fact]
        public void OnlyTheFirstTargetCountsFirstAnEarlyLeaveResetsAndCornersClampAccuracy()
        {
            using (PlayerRun run = new PlayerRun())
            {
                // Dwelling 1.5 s on #2 and leaving #1 after 0.8 s must count nothing and leave #4
                // active, so only the four later dwells, 190 px off on both axes, produce Count!!!
                // lines.
                string output = run.Run(Start + "click OptionBtn\nclick 4CBtn\nclick OptionBackBtn\n" + Countdown +
                    "point BigTarget(Clone)#2\nwait 1.5\npoint BigTarget(Clone)#1\nwait 0.8\nmouse 5 5\nwait 0.5\nprint BigTarget(Clone)#4\n" +
                    Dwell("BigTarget(Clone)", 4, "190 190", 1.4f) + "wait 8\nquit");
                Assert.Equal("active True", run.Printed("BigTarget(Clone)#4"));
                Assert.Equal(4, Regex.Matches(output, "Count!!!").Count);
                // Carriage returns are removed so that the "\n" in the expected text matches on
                // either line ending; the off-centre dwells must log Pa as 0.01.
                Assert.Contains("Ps : 1\n", output.Replace("\r", ""));
                Assert.Contains("Pa : 0.01\n", output.Replace("\r", ""));
            }
        }

        [Fact]
        public void RankingTakesTheScoreAfterEqualOnesBeforeLowerOnesLastWhenLowestAndIntoAnEmptyFile()
        {
            using (PlayerRun run = new PlayerRun())
            {
                // The animation is on and the effect object is printed twice, a second apart, to
                // see it present and then gone.
                string game = Start + "click OptionBtn\nclick 4LBtn\nclick AnimationONBtn\nclick OptionBackBtn\n" + Countdown +
                    "point BigTarget(Clone)\nwait 1.8\nprint DisappearEffect(Clone)\nwait 1\nprint DisappearEffect(Clone)\n" + Dwell("BigTarget(Clone)", 3, "0 0", 2f) + "wait 8\nquit";
                string output = run.Run(game);
                // With the destroy animation, the clip's events count the target and remove it.
                Assert.Equal(4, Regex.Matches(output, "Count!!!").Count);
                Assert.Contains("DisappearEffect(Clone): active True", output);
                Assert.Contains("no active object DisappearEffect(Clone)", output);
                string ranking = run.PathOf("YOUR_RECORD/RankingData.inf");
                // The first game leaves a header and a single row; its score is reused to build
                // the higher, equal and lower rows.
                string[] first = File.ReadAllLines(ranking);
                Assert.Equal(2, first.Length);
                float score = Number(first[1].Split(',')[1]);
                string header = first[0] + "\n";
                // "R" formatting round-trips the float so that the equal row holds exactly the
                // same score; the date is fixed.
                string Row(string name, float s) { return name + "," + s.ToString("R", CultureInfo.InvariantCulture) + ",2026/01/01 10:00\n"; }

                run.Write("YOUR_RECORD/RankingData.inf", header + Row("higher", score + 1) + Row("equal", score) + Row("lower", score - 1));
                run.Run(game);
                Assert.Equal(new[] { "higher", "equal", "taro", "lower" }, File.ReadAllLines(ranking).Skip(1).Select(l => l.Split(',')[0]));

                run.Write("YOUR_RECORD/RankingData.inf", header + Row("a", score + 2) + Row("b", score + 1));
                // With only higher scores present, the new row is appended last.
                run.Run(game);
                Assert.Equal(new[] { "a", "b", "taro" }, File.ReadAllLines(ranking).Skip(1).Select(l => l.Split(',')[0]));

                // A comma in the name would split the row into one field too many.
                run.Write("YOUR_RECORD/RankingData.inf", header);
                run.Run(game.Replace("InputPlayerName taro", "InputPlayerName ta,ro"));
                // Each row is cut at its last comma to drop the date; the comma-free name "taro"
                // must come back with the same score as the first game.
                Assert.Equal(new[] { "taro," + first[1].Split(',')[1] }, File.ReadAllLines(ranking).Skip(1).Select(l => l.Substring(0, l.LastIndexOf(','))));
            }
        }
    }
}
