// Stage select and entering a battle (issue 5), through the start program.
// PassSelectLevel.parent and m_effTrans are filled in the prefab editor, so picking a stage button cannot run here:
// the tests start from the stage a save holds, as stage select leaves it (pLevelConfigId 1 = Common stage 1).
// The Game2 scene's camera rig (CameraManager.cs:133-136) is scene content, so GameScene.Setup stops there and
// GamePanel never shows: the in-battle tests are skipped until that rig exists.
using System.IO;
using System.Text.Json;
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    public class StageTests
    {
        const string ToStageSelect = "frames 150\nclick UICamera/Canvas/BeginPanel/StartButton\nframes 30\n"
            + "click UICamera/Canvas/MainPanel/Btn/BtnBegin\nframes 10\n";
        const string ToBattle = ToStageSelect + "click UICamera/Canvas/PassSelectPanel/BtnFight\nframes 10\n"
            + "click UICamera/Canvas/ChallengePanel/BtnFight\nframes 200\n";
        const string InBattleSkip = "GameScene.Setup stops at the Game2 scene's camera rig (CameraManager.cs:133-136, scene content)";

        static string Run(PlayerRun run, string playerData, string commands)
        {
            Directory.CreateDirectory(run.DataDir);
            File.WriteAllText(Path.Combine(run.DataDir, "PlayerPrefs.json"),
                JsonSerializer.Serialize(new Dictionary<string, string> { { "PlayerData", playerData } }));
            return run.Run(commands);
        }

        static string After(string output, string command)
        {
            return output.Substring(output.LastIndexOf("> " + command + "\n"));
        }

        [Fact]
        public void FightFromChallengePanelLoadsGame2WithTheShownHero()
        {
            using (var run = new PlayerRun())
            {
                string output = Run(run, "{\"pLevelConfigId\":1}", ToStageSelect
                    + "click UICamera/Canvas/PassSelectPanel/BtnFight\nframes 10\nshow\n"
                    + "click UICamera/Canvas/ChallengePanel/BtnFight\nframes 3\nshow\nframes 200\nshow\n");
                string challenge = After(output, "click UICamera/Canvas/PassSelectPanel/BtnFight");
                Assert.Contains("[ChallengePanel]", challenge);
                Assert.Contains("[RolePanel]", challenge);
                string loading = After(output, "frames 3");
                Assert.Contains("[LoadingPanel]", loading);
                Assert.DoesNotContain("[MainPanel]", loading);
                Assert.DoesNotContain("[ChallengePanel]", loading);
                string loaded = After(output, "frames 200");
                Assert.DoesNotContain("[LoadingPanel]", loaded);
                // ChallengePanel handed the battle a hero whose RoleData row exists (pId).
                Assert.DoesNotContain("SetPlayerProperty", loaded);
            }
        }

        [Fact(Skip = InBattleSkip)]
        public void PauseStopsTheBattleAndContinueResumesIt()
        {
            using (var run = new PlayerRun())
            {
                string output = Run(run, "{\"pLevelConfigId\":1}", ToBattle + "show\n"
                    + "click UICamera/Canvas/GamePanel/BtnPause\nframes 5\nshow\n"
                    + "click UICamera/Canvas/PausePanel/BtnContinue\nframes 5\nshow\n");
                Assert.Contains("BtnPause (button)", After(output, "frames 200"));
                Assert.Contains("[PausePanel]", After(output, "click UICamera/Canvas/GamePanel/BtnPause"));
                string resumed = After(output, "click UICamera/Canvas/PausePanel/BtnContinue");
                Assert.DoesNotContain("[PausePanel]", resumed);
                Assert.Contains("[GamePanel]", resumed);
            }
        }

        [Fact(Skip = InBattleSkip)]
        public void BackFromPauseReturnsToMainPanel()
        {
            using (var run = new PlayerRun())
            {
                string output = Run(run, "{\"pLevelConfigId\":1}", ToBattle
                    + "click UICamera/Canvas/GamePanel/BtnPause\nframes 5\n"
                    + "click UICamera/Canvas/PausePanel/BtnBack\nframes 300\nshow\n");
                string back = After(output, "click UICamera/Canvas/PausePanel/BtnBack");
                Assert.Contains("[MainPanel]", back);
                Assert.DoesNotContain("[GamePanel]", back);
                Assert.DoesNotContain("[BeginPanel]", back);
            }
        }

        // Elite opens once Common has a fourth open stage (key 3); before that the switch shows a tip.
        [Theory]
        [InlineData("[\"0|0|1|1\",\"0|1|1|1\",\"0|2|0|0\",\"1|0|0|0\"]", true)]
        [InlineData("[\"0|0|1|1\",\"0|1|1|1\",\"0|2|1|1\",\"0|3|0|0\",\"1|0|0|0\"]", false)]
        public void EliteSwitchShowsTheTipUntilCommonStage3IsOpen(string openStages, bool tip)
        {
            using (var run = new PlayerRun())
            {
                string output = Run(run, "{\"pLevelConfigId\":1,\"pLstSelectLevelData\":" + openStages + "}", ToStageSelect
                    + "click UICamera/Canvas/PassSelectPanel/BtnSwitch\nframes 5\nshow\n");
                Assert.Equal(tip, After(output, "click UICamera/Canvas/PassSelectPanel/BtnSwitch").Contains("通关第3关后解锁哦"));
            }
        }
    }
}
