using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Tests
{
    /// <summary>
    /// Runs Player.exe as its own process in a fresh copy of the build folder (the game keeps
    /// static state and writes beside its working folder) with a script of commands.
    /// </summary>
    public sealed class PlayerRun
    {
        static readonly string BuildDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "build"));

        public string Dir { get; }
        public string Output { get; private set; } = "";

        public PlayerRun()
        {
            Dir = Path.Combine(Path.GetTempPath(), "gazeplayer-" + Guid.NewGuid().ToString("N"));
            Shell("cp", "-a \"" + BuildDir + "\" \"" + Dir + "\"");
            // What an earlier run left in the build folder is not part of a fresh start.
            foreach (string state in new[] { "SaveData", "YOUR_RECORD" })
                if (Directory.Exists(PathOf(state))) Directory.Delete(PathOf(state), true);
            File.Delete(PathOf("Player_Data/StreamingAssets/LicenceAccept.txt"));
            File.Delete(PathOf("実験データ.csv"));
        }

        public string PathOf(string relative) { return Path.Combine(Dir, relative); }

        public void Write(string relative, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(PathOf(relative)));
            File.WriteAllText(PathOf(relative), text, new UTF8Encoding(false));
        }

        /// <summary>Runs the script (lines of player commands) and returns what the game printed.</summary>
        public string Run(string script, bool paced = false, string serverUrl = null)
        {
            Write("script.txt", script);
            ProcessStartInfo info = new ProcessStartInfo("mono", "Player.exe script.txt")
            {
                WorkingDirectory = Dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["PLAYER_UNPACED"] = paced ? "0" : "1";
            info.EnvironmentVariables["GAZE_SERVER_URL"] = serverUrl ?? "http://127.0.0.1:9";
            using (Process p = Process.Start(info))
            {
                var err = p.StandardError.ReadToEndAsync();
                Output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(300000)) p.Kill();
                Output += err.Result;
            }
            return Output;
        }

        /// <summary>The text after "NAME: " of the last print of NAME.</summary>
        public string Printed(string name)
        {
            string found = null;
            foreach (string line in Output.Split('\n'))
                if (line.StartsWith(name + ": ")) found = line.Substring(name.Length + 2).TrimEnd('\r');
            return found;
        }

        static void Shell(string file, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
                p.WaitForExit();
        }

        /// <summary>Clicks Y on the licence prompt, as a user does on the first start.</summary>
        public const string AcceptLicence = "click Y_Btn\n";
    }
}
