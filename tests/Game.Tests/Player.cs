// Runs the start program as a child process with typed commands and a fresh data folder; a battle runs through
// SceneHost, the start program with the battle scene's camera rig (paid: the billing stand-in answers paid).
using System;
using System.Diagnostics;
using System.IO;

namespace Game.Tests
{
    public sealed class PlayerRun : IDisposable
    {
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        public string Run(string commands, bool battleScene = false, bool paid = false)
        {
            string program = battleScene || paid ? "SceneHost.dll" : "UnityPlayer.dll";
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
