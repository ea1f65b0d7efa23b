using UnityEngine;

/// <summary>
/// The game's questions to the host (operator switches, level reports, more-games and activity
/// entries). Nothing in the code names a Java class for these, so each answer is the desktop one:
/// the default its callers expect, and the reports and host screens do nothing. Payment talks to
/// the Java side itself (PayConfig).
/// </summary>
public class AndroidCaller : Singleton<AndroidCaller>
{
    /// <summary>
    /// Kind of build. BUSINEZZ is the commercial build; GAME_USE_FOR_DEBUG opens every level and
    /// gives currency (PlayerData).
    /// </summary>
    public enum GameUse
    {
        BUSINEZZ,
        TELECOM,
        GAME_USE_FOR_DEBUG,
    }

    /// <summary>
    /// This is the commercial build; nothing may change it.
    /// </summary>
    public readonly GameUse GameUseFor = GameUse.BUSINEZZ;

    /// <summary>
    /// Set by the host side for the two buttons of CJTipsPanel; null when unset.
    /// </summary>
    public ButtonEventListener OnTipCancel;
    public ButtonEventListener OnTipConfirm;

    /// <summary>
    /// A host switch by key; without a host the caller's default is the answer.
    /// </summary>
    public string Call(string key, object arg, string defaultValue)
    {
        return defaultValue;
    }

    public string AboutInfo()
    {
        return string.Empty;
    }

    /// <summary>
    /// Buy button text of GiftPanel: 0 "get", 2 "rush buy", anything else "buy".
    /// </summary>
    public int Buy_Function()
    {
        return 1;
    }

    /// <summary>
    /// 0 shows the starter gift at 0.02, anything else at 0.1.
    /// </summary>
    public int NewHand_Function()
    {
        return 1;
    }

    /// <summary>
    /// 1 or 2 lets GiftPanel's half or whole screen buy; 0 only its buy button.
    /// </summary>
    public int ScreenControl()
    {
        return 0;
    }

    /// <summary>
    /// 1 offers the payment again after a cancel; 0 does not.
    /// </summary>
    public int PaymentForCancel()
    {
        return 0;
    }

    /// <summary>
    /// 1 shows prices at half alpha.
    /// </summary>
    public int ShowTipHD_Function()
    {
        return 0;
    }

    /// <summary>
    /// 0 hides price tips.
    /// </summary>
    public int ShowTip_Function()
    {
        return 1;
    }

    /// <summary>
    /// 0 hides the more-games button; there are none without a host.
    /// </summary>
    public int MoreGame_Function()
    {
        return 0;
    }

    public void MoreGameStart_Function()
    {
    }

    /// <summary>
    /// 0 hides the activity button; there is no host activity.
    /// </summary>
    public int GameAct()
    {
        return 0;
    }

    public void GameActStart()
    {
    }

    public void FinishLevel(string level)
    {
    }

    public void FailLevel(string level)
    {
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
