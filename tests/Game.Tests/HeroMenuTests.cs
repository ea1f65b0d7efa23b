// Hero menu: browse, upgrade, max, unlock, locked fight, the resource bar, about. Each job runs through
// the start program; a save is given beforehand where the job needs currency or levels (as a player's earlier save).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test seeds a save where it needs one, runs a PlayerRun script, and checks the printed
    /// screens plus the saved player data.
    /// </summary>
    public class HeroMenuTests
    {
        const string Start = PlayerRun.ToMainMenu;
        /// <summary>
        /// Opens the hero screens from the main menu; three frames let them draw.
        /// </summary>
        const string Role = "click UICamera/Canvas/MainPanel/Btn/BtnRole\nframes 3\n";
        const string RoleLeft = "click UICamera/Canvas/RolePanel/BtnLeft\n";
        /// <summary>
        /// The end of a pRoleLv array: heroes 4 to 6 at level 00, with the closing bracket included
        /// so the seeds only add the final brace.
        /// </summary>
        const string Lv4 = "410100,510100,610100]";

        static JsonElement Saved(PlayerRun p)
        {
            // Prefs stores PlayerData as a JSON string, so it is parsed twice: once for prefs,
            // once for the string inside.
            return JsonDocument.Parse(JsonDocument.Parse(p.Prefs).RootElement.GetProperty("PlayerData").GetString()).RootElement;
        }

        static int SavedLv(PlayerRun p, int index)
        {
            return Saved(p).GetProperty("pRoleLv")[index].GetInt32();
        }

        static string After(string output, string marker)
        {
            // Keeps only the text from the last marker on; if the marker is missing, LastIndexOf
            // gives -1 and Substring throws.
            return output.Substring(output.LastIndexOf(marker, StringComparison.Ordinal));
        }

        [Fact]
        public void BrowseHeroesOnMainPanelAndRolePanel()
        {
            using (var p = new PlayerRun())
            {
                p.Seed("{\"pRoleLv\":[110103,210105,310100," + Lv4 + "}");
                // Two taps right and one left end on the second hero; Role and two taps left then
                // move through the hero list on RolePanel.
                string o = p.Run(Start + "click UICamera/Canvas/MainPanel/Role/BtnRight\nclick UICamera/Canvas/MainPanel/Role/BtnRight\n"
                    + "click UICamera/Canvas/MainPanel/Role/BtnLeft\nshow\n" + Role + RoleLeft + "show\n" + RoleLeft + "show\n");
                string[] screens = o.Split("> show");
                // Saved 210105 gives the second hero level 5.
                Assert.Contains("Role/Detail/Level: 5", screens[1]);
                // RolePanel's switch to hero 1 (level 3) is followed by RoleInfoPanel: the cost of level 4.
                Assert.Contains("BottomName/Level/Num: 3", screens[2]);
                Assert.Contains("BtnUpgrade/TextCost: 400", screens[2]);
                // Left again wraps to the sixth hero, locked: level 1 and its "6101_buy" price.
                Assert.Contains("BottomName/Level/Num: 1", screens[3]);
                Assert.Contains("BtnBuy/Diamond/Num: 300", screens[3]);
            }
        }

        /// <summary>
        /// Each row gives the save, the expected lines joined by |, the saved level, the money
        /// field and its saved value. The paid rows cost 5000−4800=200 gold and 50−40=10 diamonds;
        /// the short rows keep their money and queue an offer.
        /// </summary>
        [Theory]
        [InlineData("{\"pGold\":5000}", "BottomName/Level/Num: 2|BtnUpgrade/TextCost: 300|Gold/Num: 4800|Hp/Num1: 726|Crit/Num1: 6%", 110102, "pGold", 4800)]
        [InlineData("{\"pDiamond\":50,\"pRoleLv\":[110109,210100,310100," + Lv4 + "}", "BottomName/Level/Num: 10|BtnUpgrade/TextCost: 1100|Diamond/Num: 40", 110110, "pDiamond", 40)]
        [InlineData("{\"pGold\":199}", "Content: 金币数量不足|BottomName/Level/Num: 1|Gold/Num: 199|礼包队列1:金币礼包", 110101, "pGold", 199)]
        [InlineData("{\"pDiamond\":9,\"pRoleLv\":[110109,210100,310100," + Lv4 + "}", "Content: 钻石数量不足|Diamond/Num: 9|礼包队列1:钻石礼包", 110109, "pDiamond", 9)]
        public void UpgradeFirstHero(string save, string expected, int savedLv, string money, int savedMoney)
        {
            using (var p = new PlayerRun())
            {
                p.Seed(save);
                // Only the text from the upgrade tap on is checked; the OK tap lets the short rows
                // run the tip's action.
                string o = After(p.Run(Start + Role + "click UICamera/Canvas/RoleInfoPanel/BtnUpgrade\nframes 3\nshow\n"
                    + "click UICamera/Canvas/TipPanel/BtnOk\nframes 3\n"), "> click UICamera/Canvas/RoleInfoPanel/BtnUpgrade");
                foreach (string line in expected.Split('|')) Assert.Contains(line, o);
                Assert.Equal(savedLv, SavedLv(p, 0));
                Assert.Equal(savedMoney, Saved(p).GetProperty(money).GetInt32());
            }
        }

        [Fact]
        public void MaxUpgradeIsUnpaidAndChangesNothing()
        {
            using (var p = new PlayerRun())
            {
                const string Max = "click UICamera/Canvas/RoleInfoPanel/BtnMax\nframes 3\n";
                string o = p.Run(Start + Role + Max + Max + "show\n");
                // Split gives one more piece than there are matches, so minus one counts the
                // printed order(7) calls: one per Max tap.
                Assert.Equal(2, o.Split("[Java] com.Funny.PaymentCtl.order(7)").Length - 1);
                Assert.DoesNotContain("正在支付", o);
                Assert.Contains("BottomName/Level/Num: 1", After(o, "> show"));
                // Unpaid billing leaves the hero at level 01.
                Assert.Equal(110101, SavedLv(p, 0));
            }
        }

        [Fact]
        public void BuyLockedHeroForItsPriceAndKeepItAfterRestart()
        {
            using (var p = new PlayerRun())
            {
                p.Seed("{\"pDiamond\":500}");
                // From the first hero, three taps left wrap through the sixth and fifth heroes to
                // the fourth.
                string toHero4 = Start + Role + RoleLeft + RoleLeft + RoleLeft + "frames 2\n";
                string o = p.Run(toHero4 + "show\nclick UICamera/Canvas/RoleInfoPanel/BtnBuy\nframes 3\n");
                Assert.Contains("BtnBuy/Diamond/Num: 100", After(o, "> show"));
                // A second Run on the same PlayerRun restarts the game with the saved data.
                string again = After(p.Run(toHero4 + "show\n"), "> show");
                Assert.Contains("BtnUpgrade/TextCost: 200", again);
                // 500 minus the 100 price leaves 400.
                Assert.Contains("Diamond/Num: 400", again);
                Assert.Equal(410101, SavedLv(p, 3));
            }
        }

        [Fact]
        public void LockedHeroBeginOffersGiftOrSignInTip()
        {
            using (var p = new PlayerRun())
            {
                // Each pass moves one hero right and taps Begin, so two passes try the next two
                // heroes, and neither starts a fight.
                string right = "click UICamera/Canvas/MainPanel/Role/BtnRight\nclick UICamera/Canvas/MainPanel/Btn/BtnBegin\nframes 3\n";
                string o = p.Run(Start + "click UICamera/Canvas/GiftPanel/BtnClose\n" + right + right + "show\n");
                Assert.Contains("礼包队列0:角色礼包1", o);
                string screen = After(o, "> show");
                Assert.Contains("Content: 第二天签到解锁这个角色哦~", screen);
                Assert.DoesNotContain("[PassSelectPanel]", screen);
                Assert.Equal(210100, SavedLv(p, 1));
            }
        }

        [Fact]
        public void TreasureBarRefillsEnergyAndOpensShop()
        {
            using (var p = new PlayerRun())
            {
                // Written in invariant format, 20 minutes in the past.
                string before = DateTime.Now.AddMinutes(-20).ToString(CultureInfo.InvariantCulture);
                p.Seed("{\"pEnergy\":5,\"energyTime\":\"" + before + "\"}");
                string screen = After(p.Run(Start + "click UICamera/Canvas/TreasurePanel/Food\nframes 3\nshow\n"), "> show");
                Assert.Contains("Food/Num: 6", screen);
                // Either 09 or 10 is accepted, because the clock can cross a minute during the
                // run.
                Assert.Matches(@"Food/Time: (09|10):\d\d", screen);
                Assert.Contains("[ShopPanel]", screen);
                Assert.Equal(6, Saved(p).GetProperty("pEnergy").GetInt32());
            }
        }

        [Fact]
        public void AboutOpensFromSettingsAndCloses()
        {
            using (var p = new PlayerRun())
            {
                string o = p.Run(Start + "click UICamera/Canvas/MainPanel/Btn/BtnSetting\nframes 3\nclick UICamera/Canvas/SettingPanel/BtnAbout\n"
                    + "frames 3\nshow\nclick UICamera/Canvas/AboutPanel/BtnClose\nframes 3\nshow\n");
                string[] screens = o.Split("> show");
                Assert.Contains("[AboutPanel]", screens[1]);
                Assert.DoesNotContain("[AboutPanel]", screens[2]);
            }
        }
    }
}
