/*
 * Drives the full experiment through scripted player runs. Details and options are entered and
 * consent is given, then the six-target pass, the fifteen-target pass and the word pad are played.
 * The test then checks the posted fields, the result CSV and the settings seen back on the title.
 * Start with Send and Ask interleaves checks with play, while Run takes a whole script whose
 * printed lines are read afterwards.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The experiment (Both): 6 then 15 targets, then the word pad, posted for the research.</summary>
    public class BothTests
    {
        const string Details = PlayerRun.AcceptLicence + "type InputPlayerName hanako\ntype InputPlayerAge 30\n";

        /// <summary>
        /// Builds one point-and-wait pair per target, each holding 1.4 seconds on the named object;
        /// Targets("Target(Clone)", 15) yields 30 script lines.
        /// </summary>
        static string Targets(string name, int count)
        {
            return string.Concat(Enumerable.Repeat("point " + name + "\nwait 1.4\n", count));
        }

        [Fact]
        public void TheExperimentRunsBothGazePassesAndTheWordPadThenPostsAndRestoresTheSettings()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.StartServer();
                run.Start(paced: true);
                // The options set here (9L, seven follow targets, loop count 3) are checked again
                // after the run returns to the title.
                run.Send(Details + "click OptionBtn\nclick 9LBtn\nclick FollowTarget7Btn\nselect LoopCountSlider 3\nclick OptionBackBtn\n" +
                    "click ExperimentBtn\nwait 0.5");
                Assert.Equal("canvas enabled True", run.Ask("ConsentFormCanvas"));
                // After agreeing, X starts the six-second countdown; the trailing six seconds give
                // the big-target pass time to end before the caution canvas is asked for.
                run.Send("click AgreeBtn\nkey X\nwait 6\n" + Targets("BigTarget(Clone)", 6) + "wait 6");
                Assert.Equal("canvas enabled True", run.Ask("CautionCanvas"));
                run.Send("key X\nwait 6\n" + Targets("Target(Clone)", 15) + "wait 7\nkey X\nwait 6");
                // The answer is shown with a monospace tag prefix; stripping it leaves just the
                // ten letters to type.
                string answer = run.Ask("AnswerText").Replace("<mspace=1em>", "");
                Assert.Equal(10, answer.Length);
                run.Send("key R\nwait 0.2");
                // R must reshow the same letters, so the dwell loop below can type the answer read
                // before it.
                Assert.Equal("<mspace=1em>" + answer, run.Ask("AnswerText"));
                foreach (char k in answer) run.Send(WordPadTests.Dwell(k));
                run.Send("wait 2");
                // The separator is a literal backslash-n pair written twice, not real newlines;
                // empty pieces are dropped and two must remain.
                string[] result = run.Ask("TestResultText").Split(new[] { "\\n\\n" }, System.StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(2, result.Length);
                Assert.EndsWith("秒", run.Ask("TestResultTimeText"));
                // T returns to the title, and the options opened there show a play count of 1 and
                // the loop count of 3 chosen before the experiment.
                run.Send("key T\nwait 0.5\nclick OptionBtn");
                Assert.Equal("1", run.Ask("PlayNumText"));
                Assert.Equal("3", run.Ask("LoopCountText"));
                Assert.StartsWith("color RGBA(1.000, 1.000, 1.000, 1.000)", run.Ask("9LBtn"));
                Assert.StartsWith("color RGBA(1.000, 1.000, 1.000, 1.000)", run.Ask("FollowTarget7Btn"));
                Assert.True(run.WaitFor("  Cheating = False"));
                string output = run.Finish();

                Assert.Contains("POST /research/GazeTestGame/PreExperimentData/", output);
                Assert.Contains("  Name = hanako", output);
                Assert.Contains("  ObjectNum_6Panels = 6", output);
                Assert.Contains("  ObjectNum = 15", output);
                Assert.Contains("  WordPad_CorrectAnswerRate = 100.000", output);
                Assert.Contains("  Cheating = False", output);
                Assert.Matches("Linearity_6Panels = [01]\\.\\d{3}", output);
                string[] rows = File.ReadAllLines(run.PathOf("実験データ.csv"));
                Assert.Equal(2, rows.Length);
                Assert.Contains(",hanako,30,", rows[1]);
            }
        }

        [Fact]
        public void ConsentIsAskedOnlyForANewNameAndDisagreeingReturnsToTheTitleAndARetryKeepsTheSettings()
        {
            using (PlayerRun run = new PlayerRun())
            {
                // Three consent prints are expected: True for a new name, False once that name has
                // agreed, and True again after switching to jiro; NonAgree must land on the title.
                run.Run(Details + "click ExperimentBtn\nwait 0.2\nprint ConsentFormCanvas\nclick NonAgreeBtn\nwait 0.2\nprint TitleText\n" +
                    "click ExperimentBtn\nwait 0.2\nclick AgreeBtn\nkey T\nwait 0.2\nclick ExperimentBtn\nwait 0.2\nprint ConsentFormCanvas\nkey T\nwait 0.2\n" +
                    "type InputPlayerName jiro\nclick ExperimentBtn\nwait 0.2\nprint ConsentFormCanvas\nquit");
                // Substring(19) drops the "ConsentFormCanvas: " prefix, which is nineteen
                // characters long.
                Assert.Equal(new[] { "canvas enabled True", "canvas enabled False", "canvas enabled True" },
                    run.Lines().Where(l => l.StartsWith("ConsentFormCanvas: ")).Select(l => l.Substring(19)));
                Assert.NotNull(run.Printed("TitleText"));

                // The retry reloads the experiment; the title still brings back the loop count chosen before it.
                run.Run("click OptionBtn\nselect LoopCountSlider 3\nclick OptionBackBtn\nclick ExperimentBtn\nwait 0.2\nclick AgreeBtn\nkey X\nwait 6\n" +
                    "click RestartBtn\nwait 0.5\nkey T\nwait 0.5\nclick OptionBtn\nprint LoopCountText\nquit");
                Assert.Contains("Scenes: GazeTestScene, GazeTestScene", run.Output);
                Assert.Equal("3", run.Printed("LoopCountText"));
            }
        }

        [Fact]
        public void TargetsHitWithoutEyesAreCheatingAndTheTimeLimitListsOnlyTheSolvedLetters()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.StartServer();
                run.Start();
                // X again after the countdown turns the gaze mouse off: the six targets are hit with no eyes reported.
                run.Send(Details + "click ExperimentBtn\nwait 0.2\nclick AgreeBtn\nkey X\nwait 6\nkey X\nwait 3\n" + Targets("BigTarget(Clone)", 6) +
                    "wait 6\nkey X\nwait 6\n" + Targets("Target(Clone)", 15) + "wait 7\nkey X\nwait 6");
                string answer = run.Ask("AnswerText").Replace("<mspace=1em>", "");
                foreach (char k in answer.Take(3)) run.Send(WordPadTests.Dwell(k));
                run.Send("wait 180");
                // Three letters are typed before the 180-second wait, so the third result clone
                // holds the third answer letter and no fourth clone exists.
                Assert.Equal(answer.Substring(2, 1), run.Ask("ResultWordText(Clone)#3"));
                Assert.Null(run.Ask("ResultWordText(Clone)#4"));
                Assert.True(run.WaitFor("  Cheating = True"));
                run.Finish();
                Assert.False(File.Exists(run.PathOf("実験データ.csv")));
            }
        }
    }
}
