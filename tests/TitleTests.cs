/*
 * Each test copies the build folder afresh through PlayerRun, drives TitleScene with a script of
 * player commands, and then checks what was printed and the files the game wrote there. Where a
 * test calls Run twice on one PlayerRun, the second start finds the licence answer and player
 * details the first run left in the folder. That is how keeping data across restarts is checked.
 * Button state is judged from the printed colour: white enabled for on or chosen, and grey for off
 * or not chosen.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>TitleScene's jobs: licence prompt, player details, options, ranking, keys.</summary>
    public class TitleTests
    {
        /// <summary>
        /// The first GazeTestBtn click comes before the licence is answered, so the missing scene
        /// change shows that the prompt blocks the title.
        /// </summary>
        [Fact]
        public void LicencePromptBlocksTheTitleUntilYAndStaysHiddenOnceAccepted()
        {
            using (PlayerRun run = new PlayerRun())
            {
                string output = run.Run("click GazeTestBtn\nwait 0.2\n" + PlayerRun.AcceptLicence + "wait 0.1\nquit");
                Assert.DoesNotContain("GazeTestScene", output);
                // The cursor image, larger than a twentieth of the screen width, is scaled and set.
                Assert.Contains("Cursor Set.", output);
                // Accepting writes LicenceAccept.txt with OK on the first line, a Date line
                // second, and a Memory line somewhere after.
                string[] lines = File.ReadAllLines(run.PathOf("Player_Data/StreamingAssets/LicenceAccept.txt"));
                Assert.Equal("OK", lines[0]);
                Assert.StartsWith("Date:", lines[1]);
                Assert.Contains(lines, l => l.StartsWith("Memory:"));

                // This second start sends no AcceptLicence, yet the button loads GazeTestScene,
                // because the accepted licence file is still in the copied folder.
                Assert.Contains("Scenes: TitleScene, GazeTestScene", run.Run("click GazeTestBtn\nwait 0.2\nquit"));
            }
        }

        [Fact]
        public void LicenceNWritesNoAndQuits()
        {
            using (PlayerRun run = new PlayerRun())
            {
                // Choosing N ends the game, so the print and the click after it never run: Printed
                // finds no TitleText and no scene is loaded.
                string output = run.Run("click N_Btn\nprint TitleText\nclick GazeTestBtn");
                Assert.Equal("No", File.ReadAllLines(run.PathOf("Player_Data/StreamingAssets/LicenceAccept.txt"))[0]);
                Assert.Null(run.Printed("TitleText"));
                Assert.DoesNotContain("GazeTestScene", output);
            }
        }

        [Fact]
        public void NameAndAgeTurnTheExperimentButtonOnAndAreKeptAcrossRestarts()
        {
            using (PlayerRun run = new PlayerRun())
            {
                // The button is printed three times: before any details, after the name only, and
                // after the age. Contains finds the grey disabled state among the early prints,
                // and Printed takes the last print, after the age.
                run.Run(PlayerRun.AcceptLicence + "print ExperimentBtn\ntype InputPlayerName taro\nprint ExperimentBtn\ntype InputPlayerAge 20\nprint ExperimentBtn\nclick DisabilitiesToggle\nquit");
                Assert.Contains("ExperimentBtn: color RGBA(0.500, 0.500, 0.500, 1.000) enabled False sprite 4x4", run.Output);
                Assert.Equal("color RGBA(1.000, 1.000, 1.000, 1.000) enabled True sprite 4x4", run.Printed("ExperimentBtn"));

                // Send trims each line, so "type InputPlayerAge " arrives with an empty value;
                // clearing the age turns the experiment button off again even though the name is
                // kept.
                run.Run("print InputPlayerName\nprint InputPlayerAge\nprint ExperimentBtn\nprint DisabilitiesToggle\ntype InputPlayerAge \nprint ExperimentBtn\nquit");
                Assert.Equal("taro", run.Printed("InputPlayerName"));
                Assert.Equal("20", run.Printed("InputPlayerAge"));
                Assert.Contains("ExperimentBtn: color RGBA(1.000, 1.000, 1.000, 1.000) enabled True sprite 4x4", run.Output);
                Assert.Equal("on True", run.Printed("DisabilitiesToggle"));
                Assert.Equal("color RGBA(0.500, 0.500, 0.500, 1.000) enabled False sprite 4x4", run.Printed("ExperimentBtn"));
            }
        }

        [Fact]
        public void OptionButtonsLightOnlyTheChosenOneAndTheWordListSetsTheSliderMaximum()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.Run(PlayerRun.AcceptLicence + @"click OptionBtn
                    click 9LBtn
                    print 9LBtn
                    print 15Btn
                    click FollowTarget7Btn
                    print FollowTarget7Btn
                    print FollowTarget3Btn
                    click AnimationONBtn
                    print AnimationOFFBtn
                    print TextInputDataDropdown
                    type LoopCountText 15
                    print LoopCountSlider
                    print LoopCountText
                    select LoopCountSlider 3
                    print LoopCountText
                    type LoopCountText 0
                    print LoopCountSlider
                    select TextInputDataDropdown 1
                    print LoopCountSlider
                    click OptionBackBtn
                    print TitleText
                    quit");
                // The chosen 9L and FollowTarget7 buttons print white; their siblings and the
                // unchosen animation button print 0.3 grey.
                Assert.Equal("color RGBA(1.000, 1.000, 1.000, 1.000) enabled True sprite 4x4", run.Printed("9LBtn"));
                Assert.Equal("color RGBA(0.300, 0.300, 0.300, 1.000) enabled True sprite 4x4", run.Printed("15Btn"));
                Assert.Equal("color RGBA(1.000, 1.000, 1.000, 1.000) enabled True sprite 4x4", run.Printed("FollowTarget7Btn"));
                Assert.Equal("color RGBA(0.300, 0.300, 0.300, 1.000) enabled True sprite 4x4", run.Printed("FollowTarget3Btn"));
                Assert.Equal("color RGBA(0.300, 0.300, 0.300, 1.000) enabled True sprite 4x4", run.Printed("AnimationOFFBtn"));
                Assert.Equal("0 Random [Random, どうぶつ.txt]", run.Printed("TextInputDataDropdown"));
                // Typing 15 into LoopCountText clamps the slider to its maximum of 10, and the
                // text follows. Typing 0 clamps it to the minimum of 1.
                Assert.Contains("LoopCountSlider: 10 (1..10)", run.Output);
                Assert.Contains("LoopCountText: 10", run.Output);
                Assert.Equal("3", run.Printed("LoopCountText"));
                Assert.Contains("LoopCountSlider: 1 (1..10)", run.Output);
                // どうぶつ.txt has three lines: the "|" split leaves a fourth, empty element.
                Assert.Equal("1 (1..4)", run.Printed("LoopCountSlider"));
                Assert.NotNull(run.Printed("TitleText"));
            }
        }

        [Fact]
        public void RankingShowsPlaceholdersWithoutAFileAndTheTopFiveWithOne()
        {
            using (PlayerRun run = new PlayerRun())
            {
                // This start has no RankingData.inf, so the ranking shows placeholder rows; the
                // printed text holds backslash-n pairs where the label has line breaks.
                run.Run(PlayerRun.AcceptLicence + "click RankingBtn\nprint RankingNameText\nprint RankingScoreText\nprint NumOfPeopleText\nquit");
                Assert.Equal("1. ---------------\\n\\n2. ---------------\\n\\n3. ---------------\\n\\n4. ---------------\\n\\n5. ---------------\\n\\n", run.Printed("RankingNameText"));
                Assert.StartsWith("    Score : XX.XX", run.Printed("RankingScoreText"));

                string rows = "PlayerName,Score,PlayTime\n";
                foreach (string row in new[] { "a,95.5", "b,88.25", "c,88.9", "d,70", "e,60", "f,50", "g,41", "h,41.7", "i,39" })
                    rows += row + ",2026/01/01 10:00\n";
                // The twelve z rows at 88 put more people on one score than any named row, which
                // makes that count set the scale of the graph axis.
                for (int i = 0; i < 12; i++) rows += "z" + i + ",88,2026/01/01 10:00\n";
                run.Write("YOUR_RECORD/RankingData.inf", rows);
                // The score graph is opened first and the ranking after it, both in one run, so
                // the same file feeds both views.
                run.Run("click ScoreGraphBtn\nprint NumOfPeopleText\nclick ScoreGraphBackBtn\nclick RankingBtn\nprint RankingNameText\nprint RankingScoreText\nprint ScoreBar(Clone)#49\nprint ScoreBar(Clone)#61\nprint ScoreBar(Clone)#62\nquit");
                Assert.Equal("1. a\\n\\n2. b\\n\\n3. c\\n\\n4. d\\n\\n5. e\\n\\n", run.Printed("RankingNameText"));
                Assert.StartsWith("    Score : 95.50\\n\\n    Score : 88.25\\n\\n    Score : 88.90\\n\\n   Score : 70.00", run.Printed("RankingScoreText"));
                // 88 holds 14 scores (b, c and the twelve z): the axis steps by 2 up to 20.
                Assert.Equal("20\\n18\\n16\\n14\\n12\\n10\\n8\\n6\\n4\\n2\\n0\\n", run.Printed("NumOfPeopleText"));
                // One bar per whole score from 40 to 100; the fullest is the darkest red.
                Assert.StartsWith("color RGBA(1.000, 0.000, 0.000, 1.000) sprite", run.Printed("ScoreBar(Clone)#49"));
                // Bars run from 40 to 100, which makes 61 clones; counting from 40, clone #49 is
                // 88, the fullest score, and #61 is 100.
                Assert.NotNull(run.Printed("ScoreBar(Clone)#61"));
                Assert.Contains("no active object ScoreBar(Clone)#62", run.Output);
            }
        }

        [Fact]
        public void KeysReturnToTheTitleQuitAndToggleTheGazeMouseAfterASceneChange()
        {
            using (PlayerRun run = new PlayerRun())
            {
                // Paced runs sleep through the waits in real time, which the gaze helper needs.
                // The script has no quit: the second Escape, pressed on the title, ends the game,
                // so the final print gets no answer.
                string output = run.Run(PlayerRun.AcceptLicence + "click OptionBtn\nkey T\nclick RankingBtn\nprint RankingNameText\nkey T\nclick GazeTestBtn\nwait 2\nkey X\nwait 1\nkey X\nwait 1\nkey Escape\nwait 0.5\nkey Escape\nwait 0.5\nprint TitleText", paced: true);
                Assert.NotNull(run.Printed("RankingNameText"));
                // The helper answers on its own thread: "Yes!" (mouse on), then "No!" (mouse off).
                string afterScene = output.Substring(output.IndexOf("Scenes: TitleScene, GazeTestScene"));
                Assert.Equal(2, Regex.Matches(afterScene, "X_Push").Count);
                Assert.Matches("Yes!(.|\n)*No!", afterScene);
                Assert.Contains("Scenes: GazeTestScene, TitleScene", output);
                Assert.Null(run.Printed("TitleText"));
            }
        }
    }
}
