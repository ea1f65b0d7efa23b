// Monsters, barriers, drops, winning and losing a stage. Each job runs through the start program from a save
// seeded at a stage, as a player's earlier save. The hero fights with
// the combo and the skill keys; monsters come to it by their AI (trace within 3.5), so a fight ends with a sweep over
// the paragraph. Monsters hit the hero with their own swings (their views: trigger attack boxes, the hero's "Player" tag).
using System;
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

        static string[] Screens(PlayerRun p, int stage, string commands, string save = "")
        {
            // Common stages 1..stage open, the last one chosen (stage select picks it).
            string open = string.Concat(Enumerable.Range(0, stage).Select(i => "\"0|" + i + "|0|0\","));
            p.Seed("{" + save + "\"pIsGuid\":false,\"plstSelectLevelId\":[" + (stage - 1) + ",0],\"pLstSelectLevelData\":[" + open + "\"1|0|0|0\"]}");
            return p.Run(Battle + "show\n" + commands).Split("> show").Skip(1).ToArray();
        }

        static JsonElement Saved(PlayerRun p)
        {
            return JsonDocument.Parse(JsonDocument.Parse(p.Prefs).RootElement.GetProperty("PlayerData").GetString()).RootElement;
        }

        // The [Scene] characters of one screen: name, x and z.
        static List<(string name, float x, float z)> Characters(string screen)
        {
            return Regex.Matches(screen, @"^  (\S+) \((-?[\d.]+), -?[\d.]+, (-?[\d.]+)\)", RegexOptions.Multiline)
                .Select(m => (m.Groups[1].Value, float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture),
                    float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture))).ToList();
        }

        // Whether a monster shows a number of this hit: base x 0.95..1.05 (a crit, "TextCrit", 1.5 times that), rounded up.
        static bool Struck(string screen, double baseValue)
        {
            return HeroBattleTests.Numbers(screen)
                .Any(n => Math.Abs(n.Item3 / (n.Item2 == "TextCrit(Clone)" ? 1.5 : 1) - baseValue) <= baseValue * 0.05 + 1);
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
        public void TheXKeyStrikesNoMonsterOutsideADebugBuild()
        {
            using (var p = new PlayerRun())
            {
                // A debug build's key: elsewhere no monster falls to it and drops its coins (10001).
                string[] s = Screens(p, 1, "frames 150\nkey X\nframes 30\nshow\n");
                Assert.DoesNotContain(Characters(s[1]), c => c.name == "10001");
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
        public void HitThreeAndSkillTwoBreakTheCrateAndStrikeMonsters()
        {
            using (var p = new PlayerRun())
            {
                // Stage 3's crate (9001, hp 3) stands at (-5, 0, 2). From x -2.5 it is beyond hits 1 and 2 (reach 2, 2.2) but
                // in the boxes of hit 3 and skill 2 (layer 10): hit 3 takes one point, skill 2's two hits the rest, and its
                // two coins (10001) rise there.
                string hit = "down UICamera/Canvas/GamePanel/AttackBtn\nframes 15\n", skill2 = "click UICamera/Canvas/GamePanel/Skill2\n";
                string commands = "hold RightArrow 25\n" + hit + hit + hit + "frames 30\nshow\n" + skill2 + "frames 24\nshow\n"
                    + "hold RightArrow 60\nframes 150\n" + hit + hit + hit + "show\nframes 40\n" + skill2 + "frames 12\nshow\n";
                // The monsters patrol at random (Monster.cs: random waits and turns) and fall to a few hits, so a try may leave
                // none in reach of hit 3 or of skill 2; the stage is then played again, at most three times.
                string[] s = Screens(p, 3, commands);
                for (int again = 0; again < 2 && !(Struck(s[3], 78) && Struck(s[4], 108)); again++) s = Screens(p, 3, commands);
                Func<string, int> coinsAtCrate = x => Characters(x)
                    .Count(c => c.name == "10001" && Math.Abs(c.x + 5) < 0.5 && Math.Abs(c.z - 2) < 0.5);
                Assert.Equal(0, coinsAtCrate(s[1]));
                Assert.Equal(2, coinsAtCrate(s[2]));
                // Among the monsters (their layer-9 bodies): hit 3 (SkillData 110103, hurtRate 0.3) and, its cooldown over,
                // skill 2 (110122, hurtRate 0.8) on the hero's attack 60.
                Assert.True(Struck(s[3], 78));
                Assert.True(Struck(s[4], 108));
            }
        }

        [Fact]
        public void WinSavesThreeStarsOpensStageTwoAndAgainStartsFromNoCoins()
        {
            using (var p = new PlayerRun())
            {
                // A level-20 hero (hp 3000) keeps well over 60% of its hp through the monsters' hits.
                string commands = ToParagraph1 + ClearParagraph() + ToParagraph2 + ClearParagraph() + "frames 150\nshow\n"
                    + "click UICamera/Canvas/WinPanel/BtnAgain\nframes 200\nshow\n", save = "\"pRoleLv\":[110120,210100,310100,410100],";
                // The monsters patrol at random, so now and then one comes in only after the last fight; the stage is then
                // played again, at most three times.
                string[] s = Screens(p, 1, commands, save);
                for (int again = 0; again < 2 && !s[1].Contains("[WinPanel]"); again++) s = Screens(p, 1, commands, save);
                Assert.Contains("[WinPanel]", s[1]);
                JsonElement saved = Saved(p);
                // Cleared, within 120 s and with at least 60% HP: 3 stars (bits 7); stage 2 (level id 1) is open and current.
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
        public void MonstersHitTheHeroToRebornPanelThePillRevivesWithFullHpThenCloseLoses()
        {
            using (var p = new PlayerRun())
            {
                // The hero stands among round 1's monsters and takes their hits (Goblin 30, Wolf 35) until its 600 hp are gone.
                string stand = string.Concat(Enumerable.Repeat("frames 30\nshow\n", 60));
                string[] s = Screens(p, 1, "send UICommunicator ActivityGift 20005:1\nhold RightArrow 70\n" + stand
                    + "click UICamera/Canvas/RebornPanel/BtnReborn\nframes 150\nshow\nframes 1800\nshow\n"
                    + "click UICamera/Canvas/RebornPanel/BtnClose\nframes 5\nshow\n");
                int dead = Array.FindIndex(s, x => x.Contains("[RebornPanel]"));
                Assert.InRange(dead, 2, 60);
                Assert.Contains(s.Take(dead), x => HeroBattleTests.Numbers(x, true).Any(n => n.Item3 == 30 || n.Item3 == 35));
                Assert.Contains("MoneyReborn/Bottom2/Num: 1", s[dead]);
                Assert.Contains("BtnReborn (button)", s[dead]);
                // Revived with all 600 HP: 5 s among them leave it standing; later they kill it again, now without a pill.
                Assert.DoesNotContain("[RebornPanel]", s[61]);
                Assert.Contains("[RebornPanel]", s[62]);
                Assert.DoesNotContain("BtnReborn (button)", s[62]);
                Assert.Equal(0, Saved(p).GetProperty("pRebornPill").GetInt32());
                Assert.Contains("[LosePanel]", s[63]);
            }
        }

        [Fact]
        public void BossChasesTheHeroAttacksInItsOrderAndItsDeathWinsWithTheStagesCoinsAndFruit()
        {
            using (var p = new PlayerRun())
            {
                // Stage 5's last paragraph brings the boss (1005: Attack1, Skill1, Skill2, Attack2 hit 80, 120, 100, 90) once
                // paragraph 2 is cleared. A level-20 hero (attack 300, hp 3000) clears it, steps back and waits, then kills it.
                string watch = string.Concat(Enumerable.Repeat("frames 15\nshow\n", 60));
                string kill = string.Concat(Enumerable.Repeat("hold RightArrow 12\n" + Attacks(10), 6));
                string[] s = Screens(p, 5, ToParagraph1 + ClearParagraph() + ToParagraph2 + Fight(1) + Sweep
                    + "hold RightArrow 50\n" + Fight(1) + Sweep + "hold LeftArrow 150\n" + watch + kill + "frames 300\nshow\n",
                    "\"pRoleLv\":[110120,210100,310100,410100],\"pGold\":0,\"pFruit\":0,");
                Assert.DoesNotContain(s, x => x.Contains("Exception"));
                // It comes to the hero (listed first) from its spawn at x -68.
                Assert.Contains(s, x => Characters(x).Any(c => c.name.StartsWith("105") && Math.Abs(c.x - Characters(x).First().x) < 3));
                // The boss's numbers above the hero, each once: the order goes round.
                var hits = new List<int>();
                foreach (string x in s)
                {
                    foreach (var n in HeroBattleTests.Numbers(x, true).Where(n => n.Item3 >= 80))
                    {
                        if (hits.Count == 0 || hits[hits.Count - 1] != n.Item3) hits.Add(n.Item3);
                    }
                }
                Assert.Contains("80,120,100,90,80", string.Join(",", hits));
                // Its death wins; the win screen counts up the stage's pickups, as saved.
                JsonElement saved = Saved(p);
                Assert.Contains("[WinPanel]\n  GoldNum: " + saved.GetProperty("pGold").GetInt32() + "\n  FruitNum: "
                    + saved.GetProperty("pFruit").GetInt32() + "\n", s[s.Length - 1]);
                Assert.True(saved.GetProperty("pFruit").GetInt32() > 0);
            }
        }
    }
}
