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

    // The second day's sign-in unlocks hero 2 (MainPanel's tip); the other days' rewards are prefab content.
    private const int ROLE_DAY = 1;
    private const int ROLE_INDEX = 2;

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
        bool roleUnlocked = day == ROLE_DAY && playerData.pRoleLv[ROLE_INDEX] % 100 <= 0;
        if (roleUnlocked)
        {
            playerData.pRoleLv[ROLE_INDEX]++;
        }
        playerData.pSignCount++;
        playerData.pSureSign = false;
        playerData.pTimeStamp = GetTimeStamp();
        DataCenter.Instance.Set_PlayerData(playerData);
        Debug.Log("签到第" + (day + 1) + "天");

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
