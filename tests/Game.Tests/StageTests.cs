// Stage select and entering a battle, through the start program (it makes the Game2 scene's camera rig).
// Stage select's buttons are PassSelectPanel's view (src/Resources/Prefabs/UI/PassSelectPanel.view.json); a save
// holds the open stages ("mode|stage|stars|complete") and each mode's chosen stage, and stage select picks it.
// The battle clock is seen where the game reads it: WinPanel (opened by GamePanel's own R key) gives the time task
// (complete bit 2, saved in pLstSelectLevelData "mode|stage|stars|complete") when at most 120 s have passed.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    public class StageTests
    {
        // Past the tutorial, nothing chosen yet: stage select picks Common stage 1.
        const string Stage1 = "{\"pIsGuid\":false}";
        const string ToStageSelect = "frames 150\nclick UICamera/Canvas/BeginPanel/StartButton\nframes 30\n"
            + "click UICamera/Canvas/MainPanel/Btn/BtnBegin\nframes 10\n";
        const string ToBattle = ToStageSelect + "click UICamera/Canvas/PassSelectPanel/BtnFight\nframes 10\n"
            + "click UICamera/Canvas/ChallengePanel/BtnFight\nframes 200\n";
        const string Content = "UICamera/Canvas/PassSelectPanel/ModelCommon/PassScrollView/Content/";
        const string Pause = "click UICamera/Canvas/GamePanel/BtnPause\nframes 5\n";
        const string Wait123s = "frames 3700\nshow\n";
        // GamePanel's R key opens WinPanel, which saves the stage's tasks.
        const string Win = "key R\nframes 5\n";

        static string Run(PlayerRun run, string playerData, string commands)
        {
            run.Seed(playerData);
            return run.Run(commands);
        }

        static string After(string output, string command)
        {
            return output.Substring(output.LastIndexOf("> " + command + "\n"));
        }

        // The screen printed by the n-th show.
        static string Shown(string output, int n)
        {
            string block = output.Split("> show\n")[n + 1];
            int end = block.IndexOf("\n> ");
            return end < 0 ? block : block.Substring(0, end);
        }

        static bool TimeTaskDone(PlayerRun run)
        {
            string playerData = JsonDocument.Parse(run.Prefs).RootElement.GetProperty("PlayerData").GetString();
            string stage = JsonDocument.Parse(playerData).RootElement.GetProperty("pLstSelectLevelData").EnumerateArray()
                .Select(e => e.GetString()).Single(s => s.StartsWith("0|0|"));
            return (int.Parse(stage.Split('|')[3]) & 2) != 0;
        }

        [Fact]
        public void FightFromChallengePanelEntersTheBattleWithItsHudAndClock()
        {
            using (var run = new PlayerRun())
            {
                string output = Run(run, Stage1, ToStageSelect
                    + "click UICamera/Canvas/PassSelectPanel/BtnFight\nframes 10\nshow\n"
                    + "click UICamera/Canvas/ChallengePanel/BtnFight\nframes 3\nshow\nframes 200\nshow\n"
                    // The hero waits away from the monsters, whose hits would end the battle (and its clock) first.
                    + "hold LeftArrow 100\n" + Wait123s + Win);
                Assert.Contains("[ChallengePanel]", Shown(output, 0));
                Assert.Contains("[RolePanel]", Shown(output, 0));
                Assert.Contains("[LoadingPanel]", Shown(output, 1));
                Assert.DoesNotContain("[MainPanel]", Shown(output, 1));
                string hud = Shown(output, 2);
                Assert.DoesNotContain("[LoadingPanel]", hud);
                foreach (string part in new[] { "[GamePanel]", "AttackBtn (button)", "Skill1 (button)", "Skill2 (button)",
                    "Skill3 (button)", "BtnPause (button)", "PanelPlayer/GoldNum: 0", "ItemPickUp/Num: 0", "1101(Clone)" })
                    Assert.Contains(part, hud);
                Assert.Contains("当期关卡ID = 1", output);
                Assert.False(TimeTaskDone(run));
            }
        }

        [Fact]
        public void PauseStopsMonstersCooldownsAndClockAndContinueResumesThem()
        {
            using (var run = new PlayerRun())
            {
                string output = Run(run, Stage1, ToBattle + "click UICamera/Canvas/GamePanel/Skill1\nframes 5\n" + Pause
                    + "show\n" + Wait123s + "click UICamera/Canvas/PausePanel/BtnContinue\nframes 60\nshow\n" + Win);
                string paused = Shown(output, 0);
                Assert.Contains("[PausePanel]", paused);
                Assert.Contains("[Scene]", paused);
                Assert.Equal(paused, Shown(output, 1));
                string resumed = Shown(output, 2);
                Assert.DoesNotContain("[PausePanel]", resumed);
                Func<string, string> cooldown = s => s.Split('\n').Single(l => l.Contains("Skill1/CDImg"));
                Assert.NotEqual(cooldown(paused), cooldown(resumed));
                Assert.NotEqual(paused.Substring(paused.IndexOf("[Scene]")), resumed.Substring(resumed.IndexOf("[Scene]")));
                Assert.True(TimeTaskDone(run));
            }
        }

        [Fact]
        public void RestartReloadsGame2AndBackReturnsToMainPanel()
        {
            using (var run = new PlayerRun())
            {
                string output = Run(run, Stage1, ToBattle + Pause + "click UICamera/Canvas/PausePanel/BtnRestart\nframes 3\nshow\n"
                    + "frames 200\nshow\n" + Pause + "click UICamera/Canvas/PausePanel/BtnBack\nframes 200\nshow\n");
                Assert.Contains("[LoadingPanel]", Shown(output, 0));
                Assert.DoesNotContain("[PausePanel]", Shown(output, 0));
                Assert.Contains("BtnPause (button)", Shown(output, 1));
                Assert.Equal(2, output.Split("当期关卡ID = 1").Length - 1);
                string back = Shown(output, 2);
                Assert.Contains("[MainPanel]", back);
                foreach (string gone in new[] { "[GamePanel]", "[PausePanel]", "[BeginPanel]", "1101(Clone)" })
                    Assert.DoesNotContain(gone, back);
            }
        }

        // Stage select leaves Common stage 3 chosen (position 2 saved for mode 0): the fight is that stage.
        [Fact]
        public void TheSavedStageIsTheStageFought()
        {
            using (var run = new PlayerRun())
            {
                string output = Run(run, "{\"pIsGuid\":false,\"plstSelectLevelId\":[2,0],\"pLstSelectLevelData\":[\"0|0|1|1\",\"0|1|1|1\",\"0|2|0|0\",\"1|0|0|0\"]}", ToBattle + "show\n");
                Assert.Contains("当期关卡ID = 3", output);
                Assert.Contains("[GamePanel]", Shown(output, 0));
            }
        }

        // Common stages 1-4 open: a tap on open stage 2 picks it, one on locked stage 5 (no button) does nothing.
        [Fact]
        public void TappingAnOpenStagePicksItALockedOneDoesNot()
        {
            using (var run = new PlayerRun())
            {
                string output = Run(run, "{\"pIsGuid\":false,\"pLstSelectLevelData\":[\"0|0|1|1\",\"0|1|1|1\",\"0|2|1|1\",\"0|3|0|0\",\"1|0|0|0\"]}",
                    ToStageSelect + "show\nclick " + Content + "LevelItem_2\nclick " + Content + "LevelItem_5\n" + ToBattle.Substring(ToStageSelect.Length));
                Assert.Contains("Content/LevelItem_4 (button)", Shown(output, 0));
                Assert.DoesNotContain("Content/LevelItem_5 (button)", Shown(output, 0));
                Assert.Contains("当期关卡ID = 2", output);
            }
        }

        // Elite opens once Common has a fourth open stage (key 3); before that the switch shows a tip, after it the
        // elite stages (halfway through the 1 s switch).
        [Theory]
        [InlineData("[\"0|0|1|1\",\"0|1|1|1\",\"0|2|0|0\",\"1|0|0|0\"]", true)]
        [InlineData("[\"0|0|1|1\",\"0|1|1|1\",\"0|2|1|1\",\"0|3|0|0\",\"1|0|0|0\"]", false)]
        public void EliteSwitchShowsTheTipUntilCommonStage3IsOpen(string openStages, bool tip)
        {
            using (var run = new PlayerRun())
            {
                string output = Run(run, "{\"pIsGuid\":false,\"pLstSelectLevelData\":" + openStages + "}", ToStageSelect
                    + "click UICamera/Canvas/PassSelectPanel/BtnSwitch\nframes 20\nshow\n");
                Assert.Equal(tip, After(output, "click UICamera/Canvas/PassSelectPanel/BtnSwitch").Contains("通关第3关后解锁哦"));
                Assert.Equal(!tip, Shown(output, 0).Contains("ModelElite/PassScrollView/Content/LevelItem_1 (button)"));
            }
        }
    }
}
