/*
 * Each test sets the word list and the number of words in Options, then plays the word game by
 * dwelling on kana panels or clicking them. It then checks the CSV log in YOUR_RECORD/WordPad and
 * the result texts. The second test starts the player and sends commands in steps, because it must
 * read the random answer with Ask before it can type it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>Word input (文字入力): kana entered by dwell or click, logged and timed.</summary>
    public class WordPadTests
    {
        /// <summary>
        /// The kana stand in board order, so IndexOf plus one gives the panel's clone number: あ is
        /// #1, こ is #10 and ね is #24.
        /// </summary>
        internal static readonly string Kana = "あいうえおかきくけこさしすせそたちつてとなにぬねのはひふへほまみむめもやゆよらりるれろわをん";

        /// <summary>Dwells on the board's panel of a kana (panels stand in あいうえお order).</summary>
        internal static string Dwell(char kana)
        {
            // From off the board, so that the panel is entered even when the pointer was left on it.
            return "mouse 5 5\npoint WordPanel(Clone)#" + (Kana.IndexOf(kana) + 1) + "\nwait 1.3\nmouse 5 5\nwait 0.1";
        }

        /// <summary>
        /// Times in the CSV and on screen use a dot, so they are parsed with the invariant culture
        /// whatever the machine's locale.
        /// </summary>
        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        [Fact]
        public void AWordListIsTypedByDwellAndClickWithAWrongKanaLoggedThenTheResultTable()
        {
            using (PlayerRun run = new PlayerRun())
            {
                // List 1 with two words gives いぬ then ねこ; the dwell on あ before い is a wrong entry
                // that is logged but not typed. After the result, a second game enters い and is
                // restarted with R.
                run.Run(PlayerRun.AcceptLicence + "click OptionBtn\nselect TextInputDataDropdown 1\nselect LoopCountSlider 2\nclick OptionBackBtn\n" +
                    "click WordInputBtn\nwait 0.5\nkey X\nwait 6\nprint AnswerText\n" + Dwell('あ') + "\nprint InputText\n" + Dwell('い') + "\n" + Dwell('ぬ') +
                    "\nprint AnswerText\n" + Dwell('ね') + "\nclick WordPanel(Clone)#" + (Kana.IndexOf('こ') + 1) + "\nwait 0.5\n" +
                    "print ClearTimeText\nprint ResultTimeText(Clone)#1\nprint ResultTimeText(Clone)#2\nprint ResultTimeText(Clone)#3\nprint ResultWordText(Clone)#4\n" +
                    "click BackToTitleBtn\nwait 0.2\nprint TitleText\nclick WordInputBtn\nwait 0.5\nkey X\nwait 6\n" + Dwell('い') +
                    "\nprint InputText\nkey R\nwait 0.2\nprint InputText\nprint AnswerText\nquit");
                Assert.Contains("AnswerText: <mspace=1em>いぬ", run.Output);
                // Empty after the wrong あ; R restarts a game that had い entered.
                Assert.Equal(new[] { "<mspace=1em>", "<mspace=1em>い", "<mspace=1em>" }, run.Lines().Where(l => l.StartsWith("InputText: ")).Select(l => l.Substring(11)));
                Assert.Contains("AnswerText: <mspace=1em>ねこ", run.Output);

                // Single also shows that the second game, restarted and left unfinished, wrote no
                // log file of its own.
                string[] csv = File.ReadAllLines(run.Files("YOUR_RECORD/WordPad", "Word_*.csv").Single());
                Assert.Equal("Answer,Correct,Time[s]", csv[0].TrimStart('\uFEFF'));
                // The wrong あ shows the expected い and its time; the right い that follows is blank.
                Assert.StartsWith("あ,い,", csv[1]);
                Assert.Equal("い,,,", csv[2]);
                float[] times = csv.Skip(3).Take(3).Select(l => Number(l.Split(',')[2])).ToArray();
                Assert.Equal(new[] { "ぬ", "ね", "こ" }, csv.Skip(3).Take(3).Select(l => l.Split(',')[1]));
                float first = Number(csv[1].Split(',')[2]);
                // Five entries were logged, あ, い, ぬ, ね and こ, and four were right: 4 / 5 =
                // 80.000%.
                Assert.Equal("正答率,80.000%", csv.Last());

                Assert.Equal(first.ToString("N2", CultureInfo.InvariantCulture), run.Printed("ResultTimeText(Clone)#1"));
                Assert.Equal((times[0] - first).ToString("N2", CultureInfo.InvariantCulture), run.Printed("ResultTimeText(Clone)#2"));
                Assert.Equal(Number(run.Printed("ResultTimeText(Clone)#1")) + Number(run.Printed("ResultTimeText(Clone)#2")), Number(run.Printed("ResultTimeText(Clone)#3")), 2);
                Assert.Equal("こ", run.Printed("ResultWordText(Clone)#4"));
                // The clear time equals the CSV time of こ, the last entry, so CSV times count from
                // the start of the game.
                Assert.Equal("クリア時間 : " + times[2].ToString("N2", CultureInfo.InvariantCulture) + "s", run.Printed("ClearTimeText"));
                Assert.Equal("<mspace=1em>いぬ", run.Printed("AnswerText"));
                Assert.NotNull(run.Printed("TitleText"));
            }
        }

        [Fact]
        public void AFreshRunGivesRandomWordsThatCanBeTypedToTheEnd()
        {
            using (PlayerRun run = new PlayerRun())
            {
                // A list in a subfolder is read from there; once it is gone, the next start falls back to Random.
                File.Delete(run.PathOf("YOUR_RESOURCES/文字入力/どうぶつ.txt"));
                // With どうぶつ.txt removed, list 1 is the file in the list subfolder, and its one
                // line gives the answer あか.
                run.Write("YOUR_RESOURCES/文字入力/list/いろ.txt", "あか\n");
                run.Run(PlayerRun.AcceptLicence + "click OptionBtn\nselect TextInputDataDropdown 1\nselect LoopCountSlider 1\nclick OptionBackBtn\n" +
                    "click WordInputBtn\nwait 0.5\nkey X\nwait 6\nprint AnswerText\nquit");
                Assert.Equal("<mspace=1em>あか", run.Printed("AnswerText"));
                Directory.Delete(run.PathOf("YOUR_RESOURCES/文字入力/list"), true);

                // No licence click is needed here, because the accepted licence file stays in the
                // folder from the first run.
                run.Start();
                run.Send("click OptionBtn\nselect LoopCountSlider 1\nclick OptionBackBtn\nclick WordInputBtn\nwait 0.5\nkey X\nwait 6");
                // Ask waits until the player prints the answer after the six-second wait, so the
                // random word is known before any kana is sent.
                string answer = run.Ask("AnswerText").Replace("<mspace=1em>", "");
                Assert.Equal(10, answer.Length);
                Assert.All(answer, k => Assert.Contains(k, Kana));
                // Each kana is dwelt on from off the board, so a repeated kana in the random word
                // is still entered twice.
                foreach (char k in answer) run.Send(Dwell(k));
                run.Send("wait 0.5");
                Assert.StartsWith("クリア時間 : ", run.Ask("ClearTimeText"));
                // Finish waits for the game to exit before the log file is read.
                run.Finish();
                string[] csv = File.ReadAllLines(run.Files("YOUR_RECORD/WordPad", "Word_*.csv").Single());
                Assert.Equal(answer, string.Concat(csv.Skip(1).Take(10).Select(l => l.Split(',')[1])));
                // All ten entries match the answer, so the accuracy line reads 100.000%.
                Assert.Equal("正答率,100.000%", csv.Last());
            }
        }
    }
}
