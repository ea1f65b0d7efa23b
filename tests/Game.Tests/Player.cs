// Runs the start program as a child process with typed commands and a fresh data folder; a run that uses a test's
// own hand ("send TestHand ...", or paid: the billing stand-in answers paid) goes through SceneHost.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public sealed class PlayerRun : IDisposable
    {
        public const string ToMainMenu = "frames 150\nclick UICamera/Canvas/BeginPanel/StartButton\nframes 30\n";
        public const string MenuToBattle = "click UICamera/Canvas/MainPanel/Btn/BtnBegin\nframes 5\n"
            + "click UICamera/Canvas/PassSelectPanel/BtnFight\nframes 5\nclick UICamera/Canvas/ChallengePanel/BtnFight\nframes 150\n";

        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        /// <summary>A player's earlier save: the PlayerData fields given as JSON.</summary>
        public void Seed(string playerData)
        {
            Directory.CreateDirectory(DataDir);
            File.WriteAllText(Path.Combine(DataDir, "PlayerPrefs.json"),
                System.Text.Json.JsonSerializer.Serialize(new System.Collections.Generic.Dictionary<string, string> { { "PlayerData", playerData } }));
        }

        public string Run(string commands, bool paid = false)
        {
            string program = paid || commands.Contains("send TestHand") ? "SceneHost.dll" : "UnityPlayer.dll";
            var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, program) + "\" \"" + DataDir + "\"" + (paid ? " --paid" : ""))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            using (Process p = Process.Start(psi))
            {
                var output = p.StandardOutput.ReadToEndAsync();
                p.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
                p.StandardInput.Close();
                if (!p.WaitForExit(120000)) p.Kill();
                return output.Result;
            }
        }

        public string Prefs
        {
            get { return File.ReadAllText(Path.Combine(DataDir, "PlayerPrefs.json")); }
        }

        public void Dispose()
        {
            if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
        }
    }
}
