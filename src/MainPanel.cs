/*
 * Drives the main menu. On init it resolves its buttons and role-detail widgets, and it hides the
 * activity and more-games buttons when their platform calls return 0. On each show it registers
 * RoleChange with RoleShowCenter. It then either resumes the guide, choosing a GuidPanel order
 * from pGuidId and opening the guide a frame later, or offers the daily sign panel and shows the
 * current role. RoleChange refreshes sprites, level text, the Fight/Lock overlay and per-role
 * effects, ButtonClick routes every button, and BuyRole raises a role level and redraws through
 * RoleChange.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
public class MainPanel : AbstractPanel
{
    UIButton BtnBegin;
    UIButton BtnAcitvite;
    UIButton BtnRole;
    UIButton BtnSign;
    UIButton BtnShop;
    UIButton BtnSetting;
    UIButton BtnLeft;
    UIButton BtnRight;
    UIButton BtnMoreGame;
    public RoleSwitch roleSwitch;
    UIText roleLv;
    UnityEngine.UI.Image roleName;
    UnityEngine.UI.Image roleDesc;
    GameObject ObjFight;
    GameObject ObjLock;
    /// <summary>
    /// Seconds in one day. OnShow offers the sign panel only when at least this much time lies
    /// between GetTimeStamp() and the stored sign timestamp.
    /// </summary>
    long m_lDaySeconds = 24 * 3600;
    long m_lTest = 5;
    /// <summary>
    /// Number of sign-ins after which the sign button is hidden and OnShow no longer raises the
    /// sign panel.
    /// </summary>
    int m_iSignCount = 7;
    /// <summary>
    /// Effect instances keyed by role key. Once a key is present, RoleChange does not instantiate
    /// that role's effects again.
    /// </summary>
    Dictionary<string, GameObject> roleEffs = new Dictionary<string, GameObject>();
    protected override void OnInit()
    {
        base.OnInit();
        BtnBegin = GetComponent<UIButton>("Btn/BtnBegin");
        BtnBegin.OnBindEventClick(ButtonClick);
        BtnAcitvite = GetComponent<UIButton>("Btn/BtnAcitvite");
        BtnAcitvite.OnBindEventClick(ButtonClick);
        BtnRole = GetComponent<UIButton>("Btn/BtnRole");
        BtnRole.OnBindEventClick(ButtonClick);
        BtnSign = GetComponent<UIButton>("Btn/BtnSign");
        BtnSign.OnBindEventClick(ButtonClick);
        BtnShop = GetComponent<UIButton>("Btn/BtnShop");
        BtnShop.OnBindEventClick(ButtonClick);
        BtnSetting = GetComponent<UIButton>("Btn/BtnSetting");
        BtnSetting.OnBindEventClick(ButtonClick);
        BtnLeft = GetComponent<UIButton>("Role/BtnLeft");
        BtnLeft.OnBindEventClick(ButtonClick);
        BtnRight = GetComponent<UIButton>("Role/BtnRight");
        BtnRight.OnBindEventClick(ButtonClick);
        BtnMoreGame = GetComponent<UIButton>("Btn/BtnMoreGame");
        BtnMoreGame.OnBindEventClick(ButtonClick);
        roleLv = GetComponent<UIText>("Role/Detail/Level");
        roleName = GetComponent<UnityEngine.UI.Image>("Role/Detail/Name");
        roleDesc = GetComponent<UnityEngine.UI.Image>("Role/Detail/Desc");
        // These two children of the begin button are toggled by RoleChange to show whether the
        // displayed role is unlocked.
        ObjFight = BtnBegin.transform.Find("Fight").gameObject;
        ObjLock = BtnBegin.transform.Find("Lock").gameObject;
        roleSwitch = transform.Find("Role/Role").GetComponent<RoleSwitch>();

        // A zero from the platform call hides the button, so its branch in ButtonClick can only be
        // reached when the call returned nonzero.
        if (AndroidCaller.Instance.MoreGame_Function() == 0)
            BtnMoreGame.gameObject.SetActive(false);
        if (AndroidCaller.Instance.GameAct() == 0)
            BtnAcitvite.gameObject.SetActive(false);

    }

    void Update()
    {
        // This runs every frame, so the sign button disappears as soon as pSignCount reaches
        // m_iSignCount, for example right after the seventh sign-in. The activeSelf test skips the
        // data lookup once the button is hidden.
        if(BtnSign.gameObject.activeSelf)
        {
            if(DataCenter.Instance.Get_PlayerData().pSignCount>= m_iSignCount)
            {
                BtnSign.gameObject.SetActive(false);
            }
        }

        // Pressing T restarts the guide from order 0 and marks the player as in the guide before
        // GuidPanel is shown.
        if (Input.GetKeyDown(KeyCode.T))
        {
            GuidPanel.m_iOrderId = 0;
            DataCenter.Instance.Get_PlayerData().pIsGuid = true;
            Singleton<UIManager>.Instance.ShowPanel("GuidPanel");
        }
    }
    protected override void OnShow()
    {
        base.OnShow();
        Singleton<UIManager>.Instance.ShowPanel("TreasurePanel");
        Singleton<UIManager>.Instance.ShowPanel(NameDef.GiftBtnPanel, NameDef.MainPanel);
        // This is registered on every show, so role steps made with BtnLeft or BtnRight redraw the
        // detail area through RoleChange.
        RoleShowCenter.Instance.SetRoleChangeListen(RoleChange);
        // pGuidId picks the guide order. An id of 0 starts GuidPanel at order 0, and 1 resumes it
        // at order 8. An id of 2 forces role 0 and redraws it, and any other id leaves the current
        // order unchanged.
        if(DataCenter.Instance.Get_PlayerData().pIsGuid)
        {
            if (DataCenter.Instance.Get_PlayerData().pGuidId == 0)
            {
                GuidPanel.m_iOrderId = 0;
            }
            if (DataCenter.Instance.Get_PlayerData().pGuidId == 1)
            {
                GuidPanel.m_iOrderId = 8;
            }
            if(DataCenter.Instance.Get_PlayerData().pGuidId == 2)
            {
                RoleShowCenter.Instance.SetRole(0);
                RoleChange(RoleShowCenter.Instance.roleList[0]);
            }
            StartCoroutine(DelayedShowGuidPanel());
        }
        else
        {
            // Example: with pSignCount 3 and a stamp 90000 seconds older than GetTimeStamp(),
            // 90000 is at least 86400, so pSureSign is saved as true and the sign panel opens
            // after a frame. A gap of 80000, or a count of 7, skips the prompt.
            if (DataCenter.Instance.Get_PlayerData().pSignCount < m_iSignCount && GetTimeStamp() - DataCenter.Instance.Get_PlayerData().pTimeStamp >= m_lDaySeconds)
            {
                DataCenter.Instance.Get_PlayerData().pSureSign = true;
                DataCenter.Instance.Get_PlayerData().Save();
                StartCoroutine(DelayedShowSignPanel());
            }
            RoleChange(RoleShowCenter.Instance.GetShowRole());
        }
        // The canvas sorting order is reset to 0 each time the panel is shown.
        mCanvas.sortingOrder = 0;
    }
    IEnumerator DelayedShowGuidPanel()
    {
        // Yielding 0 waits one frame. After that the guide is shown, and for guide ids 0 and 1 a
        // gift offer follows with a diamond or a gold argument.
        yield return 0;
       
        Singleton<UIManager>.Instance.ShowPanel("GuidPanel");

        if (DataCenter.Instance.Get_PlayerData().pGuidId == 0)
        {
            SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.主界面,-1,GiftManager.PopGiftEvent.Arg.DIAMOND);
        }
        if (DataCenter.Instance.Get_PlayerData().pGuidId == 1)
        {
            SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.主界面, -1, GiftManager.PopGiftEvent.Arg.GOLD);
        }
    }
    IEnumerator DelayedShowSignPanel()
    {
        yield return 0;
        Singleton<UIManager>.Instance.ShowPanel("SignPanel");
    }

    /// <summary>
    /// Redraws the detail area for a role. It shows the role's model by id and loads the name and
    /// description sprites from UITextrues. It then sets the level text and overlay from the stored
    /// level, looked up by the parsed key.
    /// </summary>
    void RoleChange(RoleShowCenter.RoleInfo info)
    {
        
        roleSwitch.ShowRoleByIndex(info.id);

        roleName.sprite = Resources.Load<Sprite>("UITextrues/"+info.nameSrc);
        roleDesc.sprite = Resources.Load<Sprite>("UITextrues/"+info.descSrc);
        PlayerData data = DataCenter.Instance.Get_PlayerData();
        int roleLvl = data.getRoleLv(int.Parse(info.key));
        // A stored level of 0 means locked: the text shows 1, Lock is shown and Fight is hidden.
        // Any other level shows its real value with Fight visible. The activeSelf checks avoid
        // redundant SetActive calls.
        if (roleLvl == 0)
        {
            roleLvl = 1;
            if (ObjFight.activeSelf)
                ObjFight.SetActive(false);
            if (!ObjLock.activeSelf)
                ObjLock.SetActive(true);
        }
        else
        {
            if (!ObjFight.activeSelf)
                ObjFight.SetActive(true);
            if (ObjLock.activeSelf)
                ObjLock.SetActive(false);
        }

        roleLv.SetText(roleLvl.ToString());

        // Effects are built once per role key and parented under the current role object's Eff
        // child. Only the first instance is recorded, which is enough to mark the key as handled.
        if (!roleEffs.ContainsKey(info.key))
        {
            for (int i = 0; i < info.effArray.Length; i++)
            {
                GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/DLEffects/" + info.effArray[i]));
                go.name = "Eff_" + info.key + "_" + info.effArray[i];
                // GetRoleGameObject is read after ShowRoleByIndex above, so the effects attach to
                // the role that was just shown.
                go.transform.parent = roleSwitch.GetRoleGameObject().transform.Find("Eff");
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = new Quaternion(0, 180, 0, 0);
                go.transform.localScale = new Vector3(1, 1, 1);
                go.SetActive(true);
                if (!roleEffs.ContainsKey(info.key))
                {
                    roleEffs.Add(info.key, go);
                }
                
            }
        }
    }
    
    void ButtonClick(GameObject go)
    {
        if (go == BtnBegin.gameObject)
        {
            // The shown role can start a run when its stored level modulo 100 is at least 1, so 1
            // or 101 pass and 0 or 100 do not. Passing opens stage selection and hides this panel.
            if(DataCenter.Instance.Get_PlayerData().pRoleLv[RoleShowCenter.Instance.GetShowRole().id]%100>=1)
            {
                Singleton<UIManager>.Instance.ShowPanel("PassSelectPanel");
                Singleton<UIManager>.Instance.ShowPanel("TreasurePanel");
                Singleton<UIManager>.Instance.HidePanel("MainPanel");
            }
            else
            {
                // A locked role is handled by platform. BUSINEZZ shows a tip for role 2 and a gift
                // offer for other roles. TELECOM shows a tip whose text depends on whether the
                // role is 2. Any other value unlocks the role at once through BuyRole.
                if(AndroidCaller.Instance.GameUseFor == AndroidCaller.GameUse.BUSINEZZ)
                {
                    if(RoleShowCenter.Instance.GetShowRole().id == 2)
                    {
                        string content = "第二天签到解锁这个角色哦~";
                        TipPanel tipPanel = (TipPanel)Singleton<UIManager>.Instance.ShowPanel("TipPanel");
                        tipPanel.SetContent(string.Empty, content);
                    }
                    else
                    {
                        SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.主界面, RoleShowCenter.Instance.GetShowRole().id, -1);
                    }
                }
                else if(AndroidCaller.Instance.GameUseFor == AndroidCaller.GameUse.TELECOM)
                {
                    string content = RoleShowCenter.Instance.GetShowRole().id == 2?"第二天签到解锁这个角色哦~":"请到商店购买角色" ;
                    TipPanel tipPanel = (TipPanel)Singleton<UIManager>.Instance.ShowPanel("TipPanel");
                    tipPanel.SetContent(string.Empty, content);
                }
                else
                {
                    BuyRole();
                }

                
            }
        }
        else if(go == BtnAcitvite.gameObject)
        {
            AndroidCaller.Instance.GameActStart();
        }
        else if(go == BtnRole.gameObject)
        {
            Singleton<UIManager>.Instance.ShowPanel("RoleInfoPanel");
            Singleton<UIManager>.Instance.ShowPanel("RolePanel");
            Singleton<UIManager>.Instance.ShowPanel("TreasurePanel");
            Singleton<UIManager>.Instance.HidePanel("MainPanel");
        }
        else if(go == BtnSign.gameObject)
        {
            Singleton<UIManager>.Instance.ShowPanel("SignPanel");
        }
        else if(go == BtnShop.gameObject)
        {
            Singleton<UIManager>.Instance.ShowPanel("ShopPanel");
        }
        else if(go == BtnSetting.gameObject)
        {
            Singleton<UIManager>.Instance.ShowPanel("SettingPanel");
        }
        else if(go == BtnLeft.gameObject)
        {
            // Left and right step the shown role by -1 and +1. The redraw arrives through the
            // RoleChange listener set in OnShow.
            RoleShowCenter.Instance.SetRoleNext(-1);
        }
        else if(go == BtnRight.gameObject)
        {
            RoleShowCenter.Instance.SetRoleNext(1);
        }
        else if (go == BtnMoreGame.gameObject)
        {
            AndroidCaller.Instance.MoreGameStart_Function();
        }
    }

    /// <summary>
    /// Adds 1 to the shown role's stored level, writes the data back and redraws. A role at 0
    /// becomes 1, so Fight replaces Lock and the begin button's modulo test passes.
    /// </summary>
    public void BuyRole()
    {
        PlayerData playerData = DataCenter.Instance.Get_PlayerData();
        playerData.pRoleLv[RoleShowCenter.Instance.GetShowRole().id]++;
        DataCenter.Instance.Set_PlayerData(playerData);
        RoleChange(RoleShowCenter.Instance.GetShowRole());
    }

    /// <summary>
    /// Returns seconds from 1970-01-01 to yesterday's local date plus 16 hours, with no time-zone
    /// conversion. The result changes only when the local date changes, so two results always
    /// differ by whole days.
    /// </summary>
    public long GetTimeStamp()
    {
        DateTime dtimestamp = DateTime.Now.Date.AddDays(-1).AddHours(16);
        TimeSpan ts = dtimestamp - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return Convert.ToInt64(ts.TotalSeconds);
    }
    /// <summary>
    /// Parses a count of seconds and appends seven zeros to turn it into 100-nanosecond ticks. It
    /// adds those ticks to the epoch converted to local time, so "60" becomes 600000000 ticks, one
    /// minute after the local epoch.
    /// </summary>
    public DateTime GetTime(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long lTime = long.Parse(timeStamp + "0000000");
        return dtStart.Add(new TimeSpan(lTime));
    }
}
