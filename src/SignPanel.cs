using UnityEngine;
using System;

/// <summary>
/// Seven-day sign-in. One sign-in a day (the day turns at 16:00, as in MainPanel.GetTimeStamp)
/// or when MainPanel has marked one due (pSureSign). Day N's mark is "Days/DayN/Signed"; the
/// second day unlocks hero 2.
/// </summary>
public class SignPanel : AbstractPanel
{
    private const int SIGN_DAYS = 7;
    private const long DAY_SECONDS = 24 * 3600;

    // The reward of each day: its kind and amount (for a hero, the index into pRoleLv).
    private static readonly ItemConfig.Item[] DAY_ITEMS =
    {
        ItemConfig.Item.金币, ItemConfig.Item.角色, ItemConfig.Item.钻石, ItemConfig.Item.体力,
        ItemConfig.Item.金币, ItemConfig.Item.复活, ItemConfig.Item.钻石
    };
    private static readonly int[] DAY_NUMS = { 1000, 2, 20, 10, 3000, 1, 50 };

    private UIButton btnSign;
    private UIButton btnClose;

    protected override void OnInit()
    {
        base.OnInit();
        btnSign = GetComponent<UIButton>("BtnSign");
        btnSign.OnBindEventClick(ButtonClick);
        btnClose = GetComponent<UIButton>("BtnClose");
        btnClose.OnBindEventClick(ButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    private void Refresh()
    {
        PlayerData playerData = DataCenter.Instance.Get_PlayerData();
        for (int i = 0; i < SIGN_DAYS; i++)
        {
            transform.Find("Days/Day" + (i + 1) + "/Signed").gameObject.SetActive(i < playerData.pSignCount);
        }
        btnSign.gameObject.SetActive(CanSign(playerData));
    }

    private bool CanSign(PlayerData playerData)
    {
        return playerData.pSignCount < SIGN_DAYS
            && (playerData.pSureSign || GetTimeStamp() - playerData.pTimeStamp >= DAY_SECONDS);
    }

    /// <summary>
    /// Seconds since 1970 of yesterday 16:00, the same day boundary MainPanel checks.
    /// </summary>
    private long GetTimeStamp()
    {
        DateTime dtimestamp = DateTime.Now.Date.AddDays(-1).AddHours(16);
        TimeSpan ts = dtimestamp - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return Convert.ToInt64(ts.TotalSeconds);
    }

    private void Sign()
    {
        PlayerData playerData = DataCenter.Instance.Get_PlayerData();
        if (!CanSign(playerData))
        {
            return;
        }
        int day = playerData.pSignCount;
        int num = DAY_NUMS[day];
        bool roleUnlocked = false;
        switch (DAY_ITEMS[day])
        {
            case ItemConfig.Item.金币:
                playerData.pGold += num;
                break;
            case ItemConfig.Item.钻石:
                playerData.pDiamond += num;
                break;
            case ItemConfig.Item.体力:
                playerData.pEnergy += num;
                break;
            case ItemConfig.Item.复活:
                playerData.pRebornPill += num;
                break;
            case ItemConfig.Item.角色:
                // A hero that is already owned stays as it is.
                if (playerData.pRoleLv[num] % 100 <= 0)
                {
                    playerData.pRoleLv[num]++;
                    roleUnlocked = true;
                }
                break;
        }
        playerData.pSignCount++;
        playerData.pSureSign = false;
        playerData.pTimeStamp = GetTimeStamp();
        DataCenter.Instance.Set_PlayerData(playerData);
        Debug.Log("签到第" + (day + 1) + "天:" + DAY_ITEMS[day] + ":" + num);

        if (roleUnlocked)
        {
            // Tells the hero views to redraw the shown hero, so a lock badge goes at once.
            RoleShowCenter.Instance.SetRoleNext(0);
        }
        Refresh();
    }

    private void ButtonClick(GameObject go)
    {
        if (go == btnSign.gameObject)
        {
            Sign();
        }
        else if (go == btnClose.gameObject)
        {
            Hide();
        }
    }
}
