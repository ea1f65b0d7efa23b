// Gift offers, purchases, rewards and the messages from the Android side.
// The billing stand-in answers unpaid; a paid answer is only ever set here, by a test's own call. Such a test hosts
// the game in this process as the start program does, inside a load context of its own, so the game's static state
// and the paid answer live and die with that one test (InGame.Enter re-runs the test method in a fresh context).
// The offers, gift buttons and costs are the shipped views (src/Resources/Prefabs/UI/*.view.json).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Two kinds of test live here. The first group drives the start program with PlayerRun scripts
    /// and checks its printed output and saved prefs. The second group opens with an InGame.Enter
    /// guard: the outer call re-runs the same method in a fresh load context and returns true, so
    /// the lines after the guard run only inside that context.
    /// </summary>
    public class GiftTests
    {
        /// <summary>
        /// The commands appended after this shared PlayerRun prefix act on the main menu, as their
        /// MainPanel paths show.
        /// </summary>
        const string ToMainMenu = PlayerRun.ToMainMenu;

        // --- through the start program (its billing answers unpaid) ---

        [Fact]
        public void ActivityGiftGrantsTheItem()
        {
            // The using block keeps the run alive through the asserts, which read both the printed
            // output and the saved Prefs.
            using (var player = new PlayerRun())
            {
                // The argument is id:count; the asserts below tie id 20002 to the diamond count,
                // so 50 diamonds must show and be saved.
                string output = player.Run(ToMainMenu + "send UICommunicator ActivityGift 20002:50\nframes 2\nshow");
                Assert.Contains("Diamond/Num: 50", output);
                Assert.Contains("\\u0022pDiamond\\u0022:50", player.Prefs);
            }
        }

        /// <summary>
        /// One row has an id with no item, the other has no colon at all; either way the game must
        /// log no exception and leave both currencies at zero.
        /// </summary>
        [Theory]
        [InlineData("99999:1")]
        [InlineData("abc")]
        public void ActivityGiftRejectsAnUnknownOrMalformedItem(string gift)
        {
            using (var player = new PlayerRun())
            {
                string output = player.Run(ToMainMenu + "send UICommunicator ActivityGift " + gift + "\nframes 2\nshow");
                // A plain substring check, so any logged exception text anywhere in the output
                // fails the test.
                Assert.DoesNotContain("Exception", output);
                Assert.Contains("Gold/Num: 0", output);
                Assert.Contains("Diamond/Num: 0", output);
            }
        }

        /// <summary>
        /// With no gold, upgrading shows the gold-short tip; tapping OK must run the tip's action,
        /// which queues the gold offer, and close the tip.
        /// </summary>
        [Fact]
        public void TipShowsItsTextAndOkRunsItsActionAndCloses()
        {
            using (var player = new PlayerRun())
            {
                string output = player.Run(ToMainMenu + "click UICamera/Canvas/MainPanel/Btn/BtnRole\nframes 2\nclick UICamera/Canvas/RoleInfoPanel/BtnUpgrade\nframes 2\nshow\nclick UICamera/Canvas/TipPanel/BtnOk\nframes 2\nshow");
                // The output echoes each command after "> ", so this index splits it into the
                // first show (before OK) and everything after OK. If the echo were missing,
                // IndexOf would give -1 and Substring would throw.
                int ok = output.IndexOf("> click UICamera/Canvas/TipPanel/BtnOk", StringComparison.Ordinal);
                Assert.Contains("Content: 金币数量不足", output.Substring(0, ok));
                // The offer log line with queue index 1 must come after the OK tap, while TipPanel
                // must no longer be listed.
                Assert.Contains("礼包队列1:金币礼包", output.Substring(ok));
                Assert.DoesNotContain("[TipPanel]", output.Substring(ok));
            }
        }

        [Fact]
        public void EachScreensGiftButtonOpensItsOffer()
        {
            using (var player = new PlayerRun())
            {
                // Each opened offer is closed before the script moves on, so the next click
                // reaches the screen underneath.
                const string Close = "click UICamera/Canvas/GiftPanel/BtnClose\n";
                // The route is: main menu, its own offer button, Begin to PassSelectPanel and its
                // button, then Fight to the next screen and its button. The last click tries the
                // main menu's button again on that later screen.
                string output = player.Run(ToMainMenu + "show\n" + Close + "click UICamera/Canvas/GiftBtnPanel/Btns/加比纳\n" + Close
                    + "click UICamera/Canvas/MainPanel/Btn/BtnBegin\nframes 5\nclick UICamera/Canvas/GiftBtnPanel/Btns/体力礼包\n" + Close
                    + "click UICamera/Canvas/PassSelectPanel/BtnFight\nframes 5\nclick UICamera/Canvas/GiftBtnPanel/Btns/金币礼包\n"
                    + "click UICamera/Canvas/GiftBtnPanel/Btns/加比纳\n");
                // The tutorial's start offers 新手礼包; each screen then has its own buttons only.
                Assert.Contains("Panel/新手礼包/PriceTip/PriceNum: 0.1", output);
                // Every offer logs queue index 0, so each one opened alone and none queued behind
                // another.
                foreach (string offer in new[] { "新手礼包", "加比纳", "体力礼包", "金币礼包" }) Assert.Contains("礼包队列0:" + offer, output);
                // The start program reports a click on a missing or inactive path with this text,
                // so the main menu's button is gone on the later screen.
                Assert.Contains("no active object at UICamera/Canvas/GiftBtnPanel/Btns/加比纳", output);
            }
        }

        /// <summary>
        /// With no energy, the fight shows the energy-short tip and OK offers the energy offer.
        /// Then the offer is closed, one energy is granted through ActivityGift, and the second
        /// fight spends it.
        /// </summary>
        [Fact]
        public void FightSpendsItsEnergyOrOffersItWhenShort()
        {
            using (var player = new PlayerRun())
            {
                // pIsGuid false puts the save outside the tutorial, as
                // SignInPopsUpOnceADayOutsideTheTutorial does in-process; energy 0 makes the first
                // fight fall short.
                player.Seed("{\"pIsGuid\":false,\"pEnergy\":0}");
                // This sequence is used twice: once short of energy, once after the grant.
                string fight = "click UICamera/Canvas/ChallengePanel/BtnFight\nframes 5\n";
                string output = player.Run(ToMainMenu + "click UICamera/Canvas/MainPanel/Btn/BtnBegin\nframes 5\n"
                    + "click UICamera/Canvas/PassSelectPanel/BtnFight\nframes 5\n" + fight + "show\nclick UICamera/Canvas/TipPanel/BtnOk\nframes 2\n"
                    + "click UICamera/Canvas/GiftPanel/BtnClose\nsend UICommunicator ActivityGift 20003:1\n" + fight);
                Assert.Contains("体力数量不足", output);
                Assert.Contains("礼包队列0:体力礼包", output);
                // The second fight's resource check must log True.
                Assert.Contains("资源是否足够=True", output);
                // The one granted energy was spent, so zero is saved again.
                Assert.Contains("\\u0022pEnergy\\u0022:0", player.Prefs);
            }
        }

        /// <summary>
        /// paid: true gives this run a paid billing answer, so tapping RebornPanel/BtnBuy grants
        /// the pill and opens GetPanel.
        /// </summary>
        [Fact]
        public void BoughtReviveListsItsItemsAndClosingRevives()
        {
            using (var player = new PlayerRun())
            {
                player.Seed("{\"pIsGuid\":false}");
                // The hero walks into the monsters and the long wait lets RebornPanel come up,
                // which the BtnBuy click needs.
                string output = player.Run(ToMainMenu + PlayerRun.MenuToBattle + "hold RightArrow 70\nframes 1800\n"
                    + "click UICamera/Canvas/RebornPanel/BtnBuy\nframes 2\nshow\nclick UICamera/Canvas/GetPanel/BtnClose\nframes 5\nshow\n", paid: true);
                // s[1] is the screen after the buy and s[2] the screen after GetPanel closes.
                string[] s = output.Split("> show");
                Assert.Contains("[GetPanel]", s[1]);
                Assert.Contains("Panel/Item/Num: +1", s[1]);
                Assert.DoesNotContain("[RebornPanel]", s[1]);
                Assert.DoesNotContain("[GetPanel]", s[2]);
                // Exactly one pill is saved after closing GetPanel.
                Assert.Contains("\\u0022pRebornPill\\u0022:1", player.Prefs);
            }
        }

        [Fact]
        public void SettingsSwitchMusicOffAndSaveIt()
        {
            using (var player = new PlayerRun())
            {
                player.Run(ToMainMenu + "click UICamera/Canvas/MainPanel/Btn/BtnSetting\nframes 2\nclick UICamera/Canvas/SettingPanel/BtnMusic\nframes 2");
                Assert.Contains("\\u0022playMusic\\u0022:false", player.Prefs);
            }
        }

        // --- hosted in this process, with the test's own billing answer ---

        [Fact]
        public void MainMenuOfferOpensGiftPanelWithTheActivityCharacters()
        {
            // In the outer call this re-runs the method inside its own context and returns true,
            // so the rest runs only inside that context, with unpaid billing.
            if (InGame.Enter(paid: false)) return;
            // Sent before Start, so the characters are already in place when the main menu pops
            // its offer.
            InGame.Send("UICommunicator", "SetAddcharacters", "ABCDE");
            InGame.Start();
            Assert.True(InGame.Visible("GiftPanel/Panel/新手礼包"));
            // The five characters fill Num1 to Num5 in order; the first and last slots are
            // checked.
            Assert.Equal("A", InGame.Text("GiftPanel/Numbers/Num1"));
            Assert.Equal("E", InGame.Text("GiftPanel/Numbers/Num5"));
            Assert.Contains("AddCharsFifth=E", InGame.Log);
        }

        [Fact]
        public void ShowGiftQueuesTheOfferThatFits()
        {
            // The same guard pattern: the rest of this test runs only in the rerun inside a fresh
            // context.
            if (InGame.Enter(paid: false)) return;
            InGame.Start();
            // True means an offer was queued for this event.
            Assert.True(GiftManager.Instance.ShowGift(GiftManager.PopGiftEvent.Event.战斗界面, -1, 1));
            Assert.True(InGame.Visible("GiftPanel/Panel/新手礼包"));
            Assert.False(InGame.Visible("GiftPanel/Panel/复活礼包"));
            // Offers show one at a time: the second appears only after the first is closed, and
            // closing the last hides GiftPanel.
            InGame.Click("GiftPanel/BtnClose");
            Assert.True(InGame.Visible("GiftPanel/Panel/复活礼包"));
            InGame.Click("GiftPanel/BtnClose");
            Assert.False(InGame.Visible("GiftPanel"));
        }

        [Fact]
        public void UnpaidOfferGrantsNothingAndCanBeTriedAgain()
        {
            if (InGame.Enter(paid: false)) return;
            InGame.Start();
            // Pay, then pay half, then pay again, all with billing that answers unpaid.
            InGame.Click("GiftPanel/BtnPay");
            InGame.Click("GiftPanel/BtnPayHalf");
            InGame.Click("GiftPanel/BtnPay");
            // Each BtnPay tap reaches billing as order(2); the BtnPayHalf tap adds no order call,
            // since the total below stays at 2.
            Assert.Equal(2, AndroidJavaObject.Calls.Count(c => c == "com.Funny.PaymentCtl.order(2)"));
            Assert.Equal(0, InGame.Data.pGold);
            // An unpaid offer is neither granted nor recorded as bought once, so it stays up to be
            // tried again.
            Assert.Empty(InGame.Data.pGiftOnce);
            Assert.True(InGame.Visible("GiftPanel/Panel/新手礼包"));
            InGame.Click("GiftPanel/BtnClose");
            Assert.False(InGame.Visible("GiftPanel"));
            // Closing the panel adds no further order call.
            Assert.Equal(2, AndroidJavaObject.Calls.Count(c => c.StartsWith("com.Funny.PaymentCtl.order")));
        }

        [Fact]
        public void PaidOneTimeOfferGrantsOnceListsTheRewardsAndIsNotShownAgain()
        {
            if (InGame.Enter(paid: true)) return;
            InGame.Start();
            InGame.Click("GiftPanel/BtnPay");
            // A single paid tap grants the 10 items at once.
            Assert.Equal(10, InGame.Data.pFruit);
            // The bought offer's name is stored in pGiftOnce.
            Assert.Equal(new[] { "新手礼包" }, InGame.Data.pGiftOnce);
            Assert.Equal("+10", InGame.Text("GetPanel/Panel/Item/Num"));
            Assert.False(InGame.Visible("GiftPanel"));
            // The offer is now in pGiftOnce, so no offer is shown for this event, and the
            // unchanged pFruit shows nothing was granted a second time.
            Assert.False(GiftManager.Instance.ShowGift(GiftManager.PopGiftEvent.Event.胜利界面));
            Assert.Equal(10, InGame.Data.pFruit);
        }

        [Fact]
        public void HeroBoughtFromAnOfferWhileTheMenuShowsItGoesUpOnce()
        {
            if (InGame.Enter(paid: true)) return;
            InGame.Start();
            InGame.Click("GiftPanel/BtnClose");
            // Three taps to the right select the hero at index 3 of pRoleLv.
            for (int i = 0; i < 3; i++) InGame.Click("MainPanel/Role/BtnRight");
            InGame.Click("MainPanel/Btn/BtnBegin");
            Assert.True(InGame.Visible("GiftPanel/Panel/角色礼包3"));
            InGame.Click("GiftPanel/BtnPay");
            // The last two digits are the level, as the HeroMenuTests saves show (110103 is level
            // 3). 01 is one step above a locked 00, so the hero rose exactly once.
            Assert.Equal(410101, InGame.Data.pRoleLv[3]);
        }

        [Fact]
        public void HeroOfferForDiamondsCosts299InGameMoney()
        {
            if (InGame.Enter(paid: false)) return;
            InGame.Start();
            InGame.Click("GiftPanel/BtnClose");
            // Four taps to the right select the hero at index 4.
            for (int i = 0; i < 4; i++) InGame.Click("MainPanel/Role/BtnRight");
            InGame.Click("GiftBtnPanel/Btns/加比纳");
            InGame.Click("GiftPanel/BtnPay");
            // With no diamonds the tip appears and no order is sent; the hero stays locked at 00.
            Assert.Equal("钻石数量不足", InGame.Text("TipPanel/Content"));
            Assert.Equal(510100, InGame.Data.pRoleLv[4]);
            InGame.Click("TipPanel/BtnClose");
            // The grant of 300 diamonds covers the 299 price.
            InGame.Send("UICommunicator", "ActivityGift", "20002:300");
            InGame.Click("GiftPanel/BtnPay");
            // 300 minus 299 leaves 1 diamond.
            Assert.Equal(1, InGame.Data.pDiamond);
            Assert.Equal(510101, InGame.Data.pRoleLv[4]);
            Assert.False(InGame.Visible("GiftPanel"));
            // This offer is paid in diamonds, so billing is never called.
            Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.StartsWith("com.Funny.PaymentCtl.order"));
        }

        [Fact]
        public void ItemUseSpendsItsItemsOrOffersTheOneThatIsShort()
        {
            if (InGame.Enter(paid: false)) return;
            InGame.Start();
            InGame.Click("GiftPanel/BtnClose");
            // A bare object carries an ItemUse built in code, with a cost of 5 diamonds and 0
            // gold.
            ItemUse cost = new GameObject("Cost").AddComponent<ItemUse>();
            cost.消耗种类.Add(new ItemUse.Element { 类型 = ItemUse.Item.钻石, 数量 = 5 });
            cost.消耗种类.Add(new ItemUse.Element { 类型 = ItemUse.Item.金币, 数量 = 0 });
            // With 0 diamonds the use fails and spends nothing.
            Assert.False(cost.DoUse());
            // Only diamonds are named: a zero gold cost is never short, even with 0 gold.
            Assert.Equal("\n钻石数量不足", InGame.Text("TipPanel/Content"));
            InGame.Click("TipPanel/BtnOk");
            Assert.False(InGame.Visible("TipPanel"));
            // OK closes the tip and opens the offer for the short item.
            Assert.True(InGame.Visible("GiftPanel/Panel/钻石礼包"));
            InGame.Send("UICommunicator", "ActivityGift", "20002:7");
            // After 7 diamonds are granted, the use succeeds: 7 minus 5 leaves 2.
            Assert.True(cost.DoUse());
            Assert.Equal(2, InGame.Data.pDiamond);
        }

        [Fact]
        public void ReviveBuyGoesToBillingAndStaysUnpaid()
        {
            if (InGame.Enter(paid: false)) return;
            InGame.Start();
            // RebornPanel is opened directly, without a battle.
            Singleton<UIManager>.Instance.ShowPanel("RebornPanel");
            InGame.Click("RebornPanel/BtnBuy");
            InGame.Click("RebornPanel/BtnBuy");
            // Each buy tap places its own order(1); an unpaid answer leaves the panel up for
            // another try.
            Assert.Equal(2, AndroidJavaObject.Calls.Count(c => c == "com.Funny.PaymentCtl.order(1)"));
            Assert.True(InGame.Visible("RebornPanel/BtnBuy"));
            Assert.Equal(0, InGame.Data.pRebornPill);
            Assert.False(InGame.Visible("GetPanel"));
        }

        [Fact]
        public void TreasureGoldButtonOpensTheShopOnItsMoneyPage()
        {
            if (InGame.Enter(paid: false)) return;
            InGame.Start();
            InGame.Click("GiftPanel/BtnClose");
            // The Gold button opens the shop on its Money page, not its Physic page.
            InGame.Click("TreasurePanel/Gold");
            Assert.True(InGame.Visible("ShopPanel/Money"));
            Assert.False(InGame.Visible("ShopPanel/Physic"));
        }

        [Fact]
        public void SignInPopsUpOnceADayOutsideTheTutorial()
        {
            if (InGame.Enter(paid: false)) return;
            // Set after Enter has booted the game but before Start, so the main menu sees a save
            // outside the tutorial.
            InGame.Data.pIsGuid = false;
            InGame.Start();
            Assert.True(InGame.Visible("SignPanel/BtnSign"));
            // Showing the sign-in also sets pSureSign, which keeps it from popping up again that
            // day.
            Assert.True(InGame.Data.pSureSign);
            InGame.Click("SignPanel/BtnSign");
            Assert.Equal(1, InGame.Data.pSignCount);
            // After a round trip to RoleInfoPanel and back, the main menu must show without
            // SignPanel.
            InGame.Click("SignPanel/BtnClose");
            InGame.Click("MainPanel/Btn/BtnRole");
            InGame.Click("RoleInfoPanel/BtnClose");
            Assert.True(InGame.Visible("MainPanel"));
            Assert.False(InGame.Visible("SignPanel"));
        }

        [Theory]
        [InlineData("CloseDialog")]
        [InlineData("QuitGameUIPanel")]
        public void AndroidDialogMessagesResumeTime(string message)
        {
            // Args can only follow the test name if the name is given, so the name is passed
            // explicitly here, and args carry the theory's value into the rerun.
            if (InGame.Enter(false, nameof(AndroidDialogMessagesResumeTime), message)) return;
            // Time is stopped first, so the assert proves the message resumed it.
            SingletonNoMono<GameSceneManager>.Instance.TimeStop();
            InGame.Send("UICommunicator", message, "");
            Assert.Equal(1f, Time.timeScale);
        }
    }

    /// <summary>Hosts the game in this process, as the start program does, in a load context of its own.</summary>
    static class InGame
    {
        /// <summary>
        /// Built collectible (the true argument), so Unload in Enter can release the context.
        /// </summary>
        sealed class Context : AssemblyLoadContext
        {
            public Context() : base("game", true) { }

            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                // Game, UnityEngine, LitJSON and the test assembly get fresh copies with their own
                // static state. Every other assembly returns null and falls back to the default
                // context, so xunit's types stay shared with the runner.
                bool own = name.Name == "Game" || name.Name == "UnityEngine" || name.Name == "LitJSON" || name.Name == "Game.Tests";
                return own && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }

        /// <summary>
        /// Set only by Boot inside a game context; Enter reads the inner copy's Log through
        /// reflection.
        /// </summary>
        static StringWriter s_Log;

        public static string Log
        {
            get { return s_Log.ToString(); }
        }

        /// <summary>
        /// Outside a game context: runs the calling test method again in a fresh one (and checks that the game logged no
        /// exception) and returns true. Inside: boots the game with the billing answer the test asks for and returns false.
        /// </summary>
        public static bool Enter(bool paid, [CallerMemberName] string test = null, params object[] args)
        {
            // The default context means the outer call; any other context means the rerun, which
            // boots the game and lets the test body go on.
            if (AssemblyLoadContext.GetLoadContext(typeof(InGame).Assembly) != AssemblyLoadContext.Default)
            {
                Boot(paid);
                return false;
            }
            var context = new Context();
            // Boot swaps Console.Out and the current culture, so both are saved here and restored
            // in finally.
            TextWriter console = Console.Out;
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Each rerun gets its own temporary directory, removed in finally.
            string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            try
            {
                // The test assembly is loaded again into the context, and GiftTests is taken from
                // that copy.
                Type type = context.LoadFromAssemblyPath(typeof(InGame).Assembly.Location).GetType(typeof(GiftTests).FullName);
                // The inner copy's s_Dir is set before the test runs, so Boot passes this
                // directory to Engine.Boot.
                type.Assembly.GetType(typeof(InGame).FullName).GetField("s_Dir", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, dir);
                // The named method runs on a new instance of the inner class; its own Enter call
                // then sees a non-default context and boots.
                type.GetMethod(test).Invoke(Activator.CreateInstance(type), args);
                // The inner Log is read after the test, so an exception the game logged fails the
                // test even when every assert passed.
                string log = (string)type.Assembly.GetType(typeof(InGame).FullName).GetProperty("Log").GetValue(null);
                Assert.DoesNotContain("Exception", log);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the inner exception with its original stack, so xunit reports the real
                // assertion failure instead of the reflection wrapper.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            finally
            {
                Console.SetOut(console);
                CultureInfo.CurrentCulture = culture;
                context.Unload();
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
            // True tells the calling test to return at once, since its body already ran in the
            // context.
            return true;
        }

        static string s_Dir;

        static void Boot(bool paid)
        {
            // Invariant culture keeps number and date text independent of the machine's settings.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            s_Log = new StringWriter();
            Console.SetOut(s_Log);
            // Set before Engine.Boot, so every order placed afterwards in this context gets this
            // answer.
            AndroidJavaObject.PaymentAnswersPaid = paid;
            Engine.Boot(s_Dir);
            new GameObject("GameInterface").AddComponent<GameInterface>();
            // 150 steps of 1/30 s give the title five seconds of game time before Start taps it.
            Frames(150);
        }

        /// <summary>Taps the title's Start button and lets the main menu open.</summary>
        public static void Start()
        {
            Click("BeginPanel/StartButton");
            Frames(30);
        }

        public static void Frames(int n)
        {
            // Each step advances the engine by a fixed 1/30 s, so frame counts map to game time:
            // 30 frames make 1 s.
            for (int i = 0; i < n; i++) Engine.Frame(1f / 30f);
        }

        /// <summary>A tap on the object under the canvas, as the start program's click delivers it.</summary>
        public static void Click(string path)
        {
            GameObject go = GameObject.Find("UICamera/Canvas/" + path);
            // GameObject.Find returns only active objects, so a hidden panel fails here with the
            // same wording the start program prints.
            Assert.True(go != null, "no active object at " + path);
            var data = new PointerEventData(EventSystem.current);
            // Down, up and click are sent in that order with one shared event data object, as a
            // real tap delivers them.
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler);
            // Two frames let the panels react before the next step.
            Frames(2);
        }

        /// <summary>What the Java side sends with UnitySendMessage.</summary>
        public static void Send(string target, string method, string arg)
        {
            // The target is found by name; DontRequireReceiver keeps a message with no handler
            // from being an error.
            GameObject.Find(target).SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
            Frames(2);
        }

        public static bool Visible(string path)
        {
            GameObject go = GameObject.Find("UICamera/Canvas/" + path);
            // A found object is already active; activeInHierarchy also checks it is not hidden by
            // an inactive parent.
            return go != null && go.activeInHierarchy;
        }

        public static string Text(string path)
        {
            return GameObject.Find("UICamera/Canvas/" + path).GetComponent<UnityEngine.UI.Text>().text;
        }

        public static PlayerData Data
        {
            // The game's live player data, so tests can both read fields and set them before
            // Start.
            get { return DataCenter.Instance.Get_PlayerData(); }
        }
    }
}
