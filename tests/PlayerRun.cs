using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// Runs Player.exe as its own process in a fresh copy of the build folder (the game keeps
    /// static state and writes beside its working folder), fed with player commands.
    /// </summary>
    public sealed class PlayerRun : IDisposable
    {
        static readonly string BuildDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "build"));

        /// <summary>Clicks Y on the licence prompt, as a user does on the first start.</summary>
        public const string AcceptLicence = "click Y_Btn\n";

        readonly StringBuilder output = new StringBuilder();
        Process process;
        Process server;

        public string Dir { get; }
        public string Output { get { lock (output) return output.ToString(); } }
        public string ServerUrl { get; private set; } = "http://127.0.0.1:9";

        public PlayerRun()
        {
            Dir = Path.Combine(Path.GetTempPath(), "gazeplayer-" + Guid.NewGuid().ToString("N"));
            using (Process p = Process.Start(new ProcessStartInfo("cp", "-a \"" + BuildDir + "\" \"" + Dir + "\"") { UseShellExecute = false }))
                p.WaitForExit();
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

        public string[] Files(string folder, string pattern)
        {
            return Directory.Exists(PathOf(folder)) ? Directory.GetFiles(PathOf(folder), pattern) : new string[0];
        }

        /// <summary>Starts the research server stand-in on a free loopback port; the game posts to it.</summary>
        public void StartServer()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            server = Start("ResultServer.exe " + port, null);
            ServerUrl = "http://127.0.0.1:" + port;
            for (int i = 0; i < 100 && !Output.Contains("ResultServer listening"); i++) Thread.Sleep(50);
        }

        /// <summary>Starts the game; commands then go in with Send.</summary>
        public void Start(bool paced = false)
        {
            lock (output) output.Clear();
            process = Start("Player.exe", paced);
        }

        Process Start(string args, bool? paced)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", args)
            {
                WorkingDirectory = Dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["PLAYER_UNPACED"] = paced == true ? "0" : "1";
            info.EnvironmentVariables["GAZE_SERVER_URL"] = ServerUrl;
            Process p = new Process { StartInfo = info };
            DataReceivedEventHandler collect = (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
            p.OutputDataReceived += collect;
            p.ErrorDataReceived += collect;
            p.Start();
            p.StandardInput.AutoFlush = true;
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        public void Send(string commands)
        {
            foreach (string line in commands.Split('\n')) process.StandardInput.WriteLine(line.Trim());
        }

        /// <summary>Prints an object and waits for what the player answers; null when it finds no such object.</summary>
        public string Ask(string name)
        {
            string missing = "player: print " + name + ": ";
            int before = Lines().Count(l => l.StartsWith(name + ": ") || l.StartsWith(missing));
            Send("print " + name);
            for (int i = 0; i < 2400; i++)
            {
                List<string> found = Lines().Where(l => l.StartsWith(name + ": ") || l.StartsWith(missing)).ToList();
                if (found.Count > before) return found.Last().StartsWith(missing) ? null : found.Last().Substring(name.Length + 2);
                Thread.Sleep(50);
            }
            throw new TimeoutException("no answer to print " + name);
        }

        /// <summary>Waits, the game running on, until something prints the text.</summary>
        public bool WaitFor(string text)
        {
            for (int i = 0; i < 1200 && !Output.Contains(text); i++) Thread.Sleep(50);
            return Output.Contains(text);
        }

        /// <summary>Ends the input and waits for the game to quit.</summary>
        public string Finish()
        {
            process.StandardInput.Close();
            if (!process.WaitForExit(600000)) process.Kill();
            process.WaitForExit();
            // What the server printed of the last post is still on its way through the pipe.
            if (server != null) Thread.Sleep(500);
            return Output;
        }

        /// <summary>Runs a whole script and returns what was printed.</summary>
        public string Run(string script, bool paced = false)
        {
            Start(paced);
            Send(script);
            return Finish();
        }

        public IEnumerable<string> Lines() { return Output.Split('\n').Select(l => l.TrimEnd('\r')); }

        /// <summary>The text after "NAME: " of the last print of NAME.</summary>
        public string Printed(string name)
        {
            return Lines().Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).LastOrDefault();
        }

        public void Dispose()
        {
            if (server != null && !server.HasExited) server.Kill();
            if (process != null && !process.HasExited) process.Kill();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
