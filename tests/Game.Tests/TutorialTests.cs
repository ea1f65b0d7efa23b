// The tutorial (GuidPanel): from a new save the player presses, step by step, the button the overlay
// highlights (each press is checked against the GuidPanel buttons `show` lists just before it).
// Stage select (PassSelectPanel's view) picks the stage the tutorial highlights (PassSelectLevel.cs:57, 74).
// The first battle is won by play (as in MonsterTests): the monsters the tutorial's attack step brings in (stage 1's
// two paragraphs) are fought down until WinPanel opens with the overlay's BtnClose.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests
    {
        const string Start = PlayerRun.ToMainMenu;
        const string Guid = "UICamera/Canvas/GuidPanel/";

        // The highlighted button of each step and what the player does after pressing it.
        static readonly string[][] Steps =
        {
            new[] { "BtnDialogue", "frames 2" },                                     // 0
            new[] { "BtnDialogue", "frames 2" },                                     // 1
            new[] { "BtnBegin", "frames 5" },                                        // 2: MainPanel → stage select
            new[] { "BtnBegin", "frames 5" },                                        // 3: → ChallengePanel
            new[] { "BtnBegin", "frames 200\nhold RightArrow 10\nframes 2" },        // 4: fight; 5: move
            new[] { "BtnAttack", "frames 30" },                                      // 6: monsters come
            new[] { "BtnSkill1", "frames 100\n" + MonsterTests.ToParagraph1 + MonsterTests.ClearParagraph() // skill; the fight
                + MonsterTests.ToParagraph2 + MonsterTests.ClearParagraph() + "frames 150" },
            new[] { "BtnClose", "frames 200" },                                      // 7: back to the menu
            new[] { "BtnDialogue", "frames 5" },                                     // 8
            new[] { "BtnRole", "frames 5" },                                         // 9
            new[] { "BtnUpgrade", "frames 5\nclick UICamera/Canvas/RoleInfoPanel/BtnClose\nframes 5" }, // 10: free
            new[] { "BtnBegin", "frames 5" },                                        // 11
            new[] { "BtnBegin", "frames 5" },                                        // 12
            new[] { "BtnBegin", "frames 200" },                                      // 13: second fight
        };

        // The screen printed by the n-th show.
        static string Shown(string output, int n)
        {
            string block = output.Split("> show\n")[n + 1];
            int end = block.IndexOf("\n> ");
            return end < 0 ? block : block.Substring(0, end);
        }

        static string Overlay(string screen)
        {
            int at = screen.IndexOf("[GuidPanel]");
            if (at < 0) return "";
            int end = screen.IndexOf("\n[", at + 1);
            return end < 0 ? screen.Substring(at) : screen.Substring(at, end - at);
        }

        [Fact]
        public void NewSaveRunsTheTutorialToItsEndAndARestartDoesNotStartItAgain()
        {
            using (var run = new PlayerRun())
            {
                string output = run.Run(Start + string.Concat(Steps.Select(s => "show\nclick " + Guid + s[0] + "\n" + s[1] + "\n"))
                    + "show\n");
                for (int i = 0; i < Steps.Length; i++)
                    Assert.Contains("  " + Steps[i][0] + " (button)", Overlay(Shown(output, i)));
                Assert.Contains("[WinPanel]", Shown(output, 7));
                Assert.Contains("[GamePanel]", Shown(output, Steps.Length));
                Assert.Equal("", Overlay(Shown(output, Steps.Length)));
                // The highlighted stage: stage 1, then the second open one (PassSelectLevel.cs:70).
                Assert.Equal(new[] { "1", "2" }, output.Split("当期关卡ID = ").Skip(1).Select(s => s.Split('\n')[0]));
                JsonElement saved = JsonDocument.Parse(JsonDocument.Parse(run.Prefs).RootElement.GetProperty("PlayerData").GetString()).RootElement;
                Assert.False(saved.GetProperty("pIsGuid").GetBoolean());
                Assert.Equal(2, saved.GetProperty("pGuidId").GetInt32());
                Assert.Equal(110102, saved.GetProperty("pRoleLv")[0].GetInt32());
                // The win's coins, as TreasurePanel showed them before the upgrade, which is free.
                Assert.Contains("  Gold/Num: " + saved.GetProperty("pGold").GetInt32() + "\n", Shown(output, 10));
                Assert.True(saved.GetProperty("pGold").GetInt32() > 0);

                string again = run.Run(Start + "show\n");
                Assert.Contains("[MainPanel]", Shown(again, 0));
                Assert.Equal("", Overlay(Shown(again, 0)));
            }
        }

        [Fact]
        public void SavedGuidId1ResumesAtStep8()
        {
            using (var run = new PlayerRun())
            {
                run.Seed("{\"pGuidId\":1}");
                string guid = Overlay(Shown(run.Run(Start + "show\n"), 0));
                Assert.Contains("DialogueFrame/Text: 敌人会越来越强大", guid);
                Assert.Contains("BtnDialogue (button)", guid);
            }
        }
    }
}
