// The start to the title screen and the main menu, and the save that outlives a restart.
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Waits 150 frames for the title screen, presses Start, waits 30 frames, then prints the
        /// screen once, so the output holds the main menu.
        /// </summary>
        const string ToMainMenu = "frames 150\nclick UICamera/Canvas/BeginPanel/StartButton\nframes 30\nshow\n";

        [Fact]
        public void TitleScreenLeadsToMainMenuWithANewSave()
        {
            using (var player = new PlayerRun())
            {
                // Nothing is seeded, so the run starts with no save in its fresh data folder.
                string output = player.Run(ToMainMenu);
                Assert.Contains("[MainPanel]", output);
                Assert.Contains("[TreasurePanel]", output);
                Assert.Contains("Food/Num: 10", output);
                Assert.Contains("Gold/Num: 0", output);
                Assert.Contains("Diamond/Num: 0", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void RestartKeepsTheSaveAndShowsTheTitleAgain()
        {
            using (var player = new PlayerRun())
            {
                player.Run(ToMainMenu + "send UICommunicator ActivityGift 20001:120\nframes 2\n");
                Assert.Contains("\\u0022pGold\\u0022:120", player.Prefs);
                // This second run shares the first run's data folder, so it starts from that save.
                string output = player.Run("frames 150\nshow\nclick UICamera/Canvas/BeginPanel/StartButton\nframes 30\nshow\n");
                Assert.Contains("[BeginPanel]", output);
                Assert.Contains("Gold/Num: 120", output);
            }
        }
    }
}
