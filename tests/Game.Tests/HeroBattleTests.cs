// The hero in battle: move, the combo, a skill and its cooldown, the damage formula, being hit. Each runs a
// battle of level 1 from a player's earlier save (SceneHost where a test's own hand is used); `show` gives the characters' places and the
// numbers above them. Hero 1101 at level 1 (RoleData 110101): hp 600, attack 60. The camera looks toward -z, so the
// screen's right is world -x: the first round's monsters stand at x -8 and -10.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class HeroBattleTests
    {
        const string ToFight = "click UICamera/Canvas/BeginPanel/StartButton\nframes 30\n" + PlayerRun.MenuToBattle
            + "click UICamera/Canvas/SignPanel/BtnClose\n";
        // Into the first round's monsters, which then come within reach.
        const string ToMonsters = "hold RightArrow 90\nframes 90\n";
        const string Attack = "click UICamera/Canvas/GamePanel/AttackBtn\n";

        static string[] Battle(string commands, string beforeFight = "")
        {
            using (var p = new PlayerRun())
            {
                p.Seed("{\"pIsGuid\":false}");
                return p.Run("frames 150\n" + beforeFight + ToFight + commands).Split("> show");
            }
        }

        // The numbers above the monsters (or the hero) of one screen: (character, "Text(Clone)" or "TextCrit(Clone)", value).
        internal static List<Tuple<string, string, int>> Numbers(string screen, bool hero = false)
        {
            var list = new List<Tuple<string, string, int>>();
            string who = null;
            foreach (string line in screen.Split('\n'))
            {
                Match c = Regex.Match(line, @"^  (\S+) \(");
                if (c.Success) who = c.Groups[1].Value;
                Match n = Regex.Match(line, @"^    (Text\S*): (\d+)$");
                if (n.Success && (who == "1101(Clone)") == hero) list.Add(Tuple.Create(who, n.Groups[1].Value, int.Parse(n.Groups[2].Value)));
            }
            return list;
        }

        // A hit's number: attack x (1 + hurtRate) x 0.95..1.05 (base = the first two), a crit 1.5 times that; rounded up.
        static void InRange(Tuple<string, string, int> n, double baseValue)
        {
            double f = n.Item2 == "TextCrit(Clone)" ? 1.5 : 1;
            Assert.InRange(n.Item3, Math.Ceiling(baseValue * 0.95 * f - 0.001), Math.Ceiling(baseValue * 1.05 * f - 0.001));
        }

        [Fact]
        public void ArrowKeysMoveTheHero()
        {
            string[] s = Battle("hold RightArrow 20\nshow\nhold LeftArrow 10\nshow\n");
            // walkSpeed 0.1 a frame; right on screen is -x.
            Assert.Contains("1101(Clone) (-2.0, 0.0, 0.0)", s[1]);
            Assert.Contains("1101(Clone) (-1.0, 0.0, 0.0)", s[2]);
        }

        [Fact]
        public void ComboGoesOnFromHitOneToHitTwoAndTheHeroMovesAgain()
        {
            string[] s = Battle(ToMonsters + Attack + "frames 6\nshow\n" + Attack + "frames 5\nshow\nframes 5\nshow\n"
                + Attack + "frames 30\nhold RightArrow 10\nshow\n");
            var first = Numbers(s[1]);
            Assert.NotEmpty(first);
            // Hit 1 (SkillData 110101, hurtRate 0) lands 0.1 s after the press.
            foreach (var n in first) InRange(n, 60);
            // The press during the swing queues hit 2, which lands 0.2 s after it (a restarted hit 1 would land at 0.1 s).
            Assert.Equal(first, Numbers(s[2]));
            var second = Numbers(s[3]);
            foreach (var n in first) second.Remove(n);
            Assert.NotEmpty(second);
            foreach (var n in second) InRange(n, 66); // hit 2: SkillData 110102, hurtRate 0.1
            // After the third hit the hero is free again: 10 frames to the right from x -9.
            Assert.Contains("1101(Clone) (-10.0, 0.0, 0.0)", s[4]);
        }

        [Fact]
        public void SkillHitsAndWaitsForItsCooldown()
        {
            const string skill = "click UICamera/Canvas/GamePanel/Skill1\n";
            string[] s = Battle(ToMonsters + skill + "frames 10\nshow\n" + skill + "frames 20\nshow\nframes 125\nshow\n" + skill + "frames 1\nshow\n");
            // Skill 1 (SkillData 110121: hurtRate 0.5, hits at 0.2, 0.5, 0.8 s): one hit by 0.33 s on each monster in reach.
            var hits = Numbers(s[1]);
            Assert.NotEmpty(hits);
            foreach (var n in hits)
            {
                InRange(n, 90);
                Assert.Single(hits.FindAll(m => m.Item1 == n.Item1));
            }
            // cdTime 5: the second press is refused, 1 s after the first 4 s are left.
            Assert.Contains("Skill1/CDImg: fill 0.80", s[2]);
            Assert.Contains("Skill1/CDImg: fill 0.00", s[3]);
            Assert.Contains("Skill1/CDImg: fill 0.99", s[4]);
        }

        [Fact]
        public void DamageIsAtLeastOneAndACritIsHalfAgain()
        {
            // Attack 0 gives less than 1: the minimum 1; crit rate 100 always crits: 1.5, rounded up to 2.
            string[] s = Battle(ToMonsters + "send TestHand Stats 0 0\n" + Attack + "frames 6\nshow\nframes 60\n"
                + "send TestHand Stats 0 100\n" + Attack + "frames 6\nshow\n");
            var normal = Numbers(s[1]);
            Assert.NotEmpty(normal);
            Assert.All(normal, n => Assert.Equal("Text(Clone) 1", n.Item2 + " " + n.Item3));
            var crit = Numbers(s[2]);
            Assert.NotEmpty(crit);
            Assert.All(crit, n => Assert.Equal("TextCrit(Clone) 2", n.Item2 + " " + n.Item3));
        }

        [Fact]
        public void ShieldChargesTakeTheMonstersHits()
        {
            // Charges asked for before the fight (nothing in the game sells them): each monster hit uses one, costs no hp
            // and shows no number, so 20 s among the monsters leave no number above the hero.
            string[] s = Battle(ToMonsters + string.Concat(Enumerable.Repeat("frames 30\nshow\n", 20)), "send TestHand Shield 100\n");
            Assert.All(s.Skip(1), screen => Assert.Empty(Numbers(screen, true)));
        }
    }
}
