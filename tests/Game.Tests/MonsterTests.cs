// Monsters, barriers, drops, winning and losing a stage (issue 7). Each job runs through the start program from a save
// seeded at a stage, as a player's earlier save. The hero fights with
// the combo and the skill keys; monsters come to it by their AI (trace within 3.5), so a fight ends with a sweep over
// the paragraph. Monsters' hits on the hero need prefab content (the hero's "Player" tag, trigger attack boxes), so a
// loss comes from "send TestHand Strike N": Player.Strike as the monsters call it (SceneHost).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class MonsterTests
    {
        const string Battle = PlayerRun.ToMainMenu + PlayerRun.MenuToBattle;

        // The hero starts at x 0; RightArrow walks it 0.1 a frame towards the monsters (-x), Left/Up/Down as named below.
        // Past x -10 and -20 (the stage's triggerGiftPos) a battle offer opens and stops time; the player closes it.
        internal const string ToParagraph1 = "hold RightArrow 110\nclick UICamera/Canvas/GiftPanel/BtnClose\n",
            ToParagraph2 = "hold RightArrow 250\nclick UICamera/Canvas/GiftPanel/BtnClose\n";

        // A walk round a loop of about 5 by 6 back to the same spot, drawing monsters in and picking coins up.
        const string Sweep = "frames 30\nhold UpArrow 25\nhold RightArrow 30\nhold DownArrow 50\nhold LeftArrow 60\nhold UpArrow 50\n"
            + "hold RightArrow 30\nhold DownArrow 25\n";

        static string Attacks(int n)
        {
            return string.Concat(Enumerable.Repeat("down UICamera/Canvas/GamePanel/AttackBtn\nframes 8\n", n));
        }

        // Skills 3, 1, 2 (keys E, Q, W) between combos, turning the hero both ways (the combo hits a 160-degree cone).
        static string Fight(int rounds)
        {
            string one = "key E\n" + Attacks(5) + "key LeftArrow\n" + Attacks(5) + "key Q\n" + Attacks(5) + "key RightArrow\n"
                + Attacks(5) + "key W\n" + Attacks(5);
            return string.Concat(Enumerable.Repeat(one, rounds));
        }

        internal static string ClearParagraph()
        {
            return Fight(1) + Sweep + Fight(1) + Sweep + Fight(1);
        }

        static string[] Screens(PlayerRun p, int stage, string commands)
        {
            // Common stages 1..stage open, the last one chosen (stage select picks it).
            string open = string.Concat(Enumerable.Range(0, stage).Select(i => "\"0|" + i + "|0|0\","));
            p.Seed("{\"pIsGuid\":false,\"plstSelectLevelId\":[" + (stage - 1) + ",0],\"pLstSelectLevelData\":[" + open + "\"1|0|0|0\"]}");
            return p.Run(Battle + "show\n" + commands, battleScene: true).Split("> show").Skip(1).ToArray();
        }

        static JsonElement Saved(PlayerRun p)
        {
            return JsonDocument.Parse(JsonDocument.Parse(p.Prefs).RootElement.GetProperty("PlayerData").GetString()).RootElement;
        }

        // The [Scene] characters of one screen: name and x.
        static List<(string name, float x)> Characters(string screen)
        {
            return Regex.Matches(screen, @"^  (\S+) \((-?[\d.]+),", RegexOptions.Multiline)
                .Select(m => (m.Groups[1].Value, float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture))).ToList();
        }

        [Fact]
        public void RoundsSpawnThenTheClearedParagraphGivesTheNext()
        {
            using (var p = new PlayerRun())
            {
                string[] s = Screens(p, 1, "frames 150\nshow\n" + ToParagraph1 + ClearParagraph() + "show\n");
                // Round 1 (model id + running index), then round 2 after its m_fCreateTime of 4 s.
                Assert.Equal(new[] { "1101(Clone)", "1030", "1011" }, Characters(s[0]).Select(c => c.name));
                Assert.Equal(new[] { "1101(Clone)", "1030", "1011", "1012", "1033" }, Characters(s[1]).Select(c => c.name));
                // Paragraph 2's monsters stand beyond paragraph 1's limit point (-25).
                Assert.Contains(Characters(s[2]), c => c.name == "1014" && c.x < -25f);
            }
        }

        [Fact]
        public void LimitWallHoldsTheHeroUntilTheParagraphIsCleared()
        {
            using (var p = new PlayerRun())
            {
                // Paragraph 1's wall (LoadMonsterEditor.cs:128) at x -25, turned 20 degrees: the hero stops at the box around it.
                string[] s = Screens(p, 1, "hold RightArrow 400\nshow\nclick UICamera/Canvas/GiftPanel/BtnClose\nhold LeftArrow 110\n" + ClearParagraph() + "hold RightArrow 200\nshow\n");
                Assert.InRange(Characters(s[1]).First(c => c.name == "1101(Clone)").x, -25f, -20f);
                Assert.True(Characters(s[2]).First(c => c.name == "1101(Clone)").x < -25f);
            }
        }

        [Fact]
        public void KilledMonstersDropCoinsThatTheHeroPicksUp()
        {
            using (var p = new PlayerRun())
            {
                string[] s = Screens(p, 1, "frames 150\n" + ToParagraph1 + Fight(1) + "show\n" + Sweep + "frames 60\nshow\n");
                string[] round12 = { "1030", "1011", "1012", "1033" };
                Assert.Contains(round12, n => !Characters(s[1]).Any(c => c.name == n));
                // Coins come only from drops; the counter moves once a picked-up coin's icon reaches it.
                Assert.Contains("PanelPlayer/GoldNum: 0", s[0]);
                Assert.Matches(@"PanelPlayer/GoldNum: [1-9]", s[2]);
            }
        }

        [Fact]
        public void CrateBreaksAfterThreeHitsAndDropsTwoCoins()
        {
            using (var p = new PlayerRun())
            {
                // Stage 3's crate (9001, hp 3) stands at (-5, 0, 2); the hero goes next to it and hits it (a press mid-swing
                // queues the next hit, one a swing), then walks over the ground around it.
                string hit = "down UICamera/Canvas/GamePanel/AttackBtn\nframes 15\n";
                string[] s = Screens(p, 3, "hold RightArrow 49\nhold DownArrow 4\n" + hit + hit + "show\n" + hit + hit + "frames 60\n"
                    + "hold LeftArrow 20\nhold DownArrow 12\nhold RightArrow 40\nhold DownArrow 16\nhold LeftArrow 40\nframes 60\nshow\n");
                Assert.DoesNotContain(Characters(s[1]), c => c.name == "10001");
                Assert.Contains("PanelPlayer/GoldNum: 2", s[2]);
            }
        }

        [Fact]
        public void WinSavesThreeStarsOpensStageTwoAndAgainStartsFromNoCoins()
        {
            using (var p = new PlayerRun())
            {
                string[] s = Screens(p, 1, ToParagraph1 + ClearParagraph() + ToParagraph2 + ClearParagraph() + "frames 150\nshow\n"
                    + "click UICamera/Canvas/WinPanel/BtnAgain\nframes 200\nshow\n");
                Assert.Contains("[WinPanel]", s[1]);
                JsonElement saved = Saved(p);
                // Cleared, within 120 s and with full HP: 3 stars (bits 7); stage 2 (level id 1) is open and current.
                string[] levels = saved.GetProperty("pLstSelectLevelData").EnumerateArray().Select(e => e.GetString()).ToArray();
                Assert.Contains("0|0|3|7", levels);
                Assert.Contains("0|1|0|0", levels);
                Assert.Equal(1, saved.GetProperty("pLevelId").GetInt32());
                Assert.True(saved.GetProperty("pGold").GetInt32() > 0);
                // Again replays stage 1 from its first round, with the coin counter back at 0.
                Assert.Contains("[GamePanel]", s[2]);
                Assert.Contains("PanelPlayer/GoldNum: 0", s[2]);
                Assert.Contains(Characters(s[2]), c => c.name == "1030");
            }
        }

        [Fact]
        public void DeathOpensRebornPanelThePillRevivesWithFullHpThenCloseLoses()
        {
            using (var p = new PlayerRun())
            {
                string[] s = Screens(p, 1, "send UICommunicator ActivityGift 20005:1\nsend TestHand Strike 300\nsend TestHand Strike 300\nframes 90\nshow\n"
                    + "click UICamera/Canvas/RebornPanel/BtnReborn\nframes 5\nsend TestHand Strike 599\nframes 90\nshow\n"
                    + "send TestHand Strike 1\nframes 90\nshow\nclick UICamera/Canvas/RebornPanel/BtnClose\nframes 5\nshow\n");
                Assert.Contains("[RebornPanel]", s[1]);
                Assert.Contains("MoneyReborn/Bottom2/Num: 1", s[1]);
                Assert.Contains("BtnReborn (button)", s[1]);
                // Revived with all 600 HP: 599 leaves it standing, one more point kills it again, now without a pill.
                Assert.DoesNotContain("[RebornPanel]", s[2]);
                Assert.Contains("[RebornPanel]", s[3]);
                Assert.DoesNotContain("BtnReborn (button)", s[3]);
                Assert.Equal(0, Saved(p).GetProperty("pRebornPill").GetInt32());
                Assert.Contains("[LosePanel]", s[4]);
            }
        }
    }
}
