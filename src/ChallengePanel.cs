using UnityEngine;

/// <summary>
/// Fight confirmation after the stage choice, shown with RolePanel (where the hero is switched).
/// Fight starts the chosen stage (PlayerData.pLevelConfigId) with the shown hero at its level;
/// close goes back to stage select.
/// </summary>
public class ChallengePanel : AbstractPanel
{
    private UIButton btnFight;
    private UIButton btnClose;

    protected override void OnInit()
    {
        base.OnInit();
        btnFight = GetComponent<UIButton>("BtnFight");
        btnFight.OnBindEventClick(ButtonClick);
        btnClose = GetComponent<UIButton>("BtnClose");
        btnClose.OnBindEventClick(ButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The resource bar shows fruit in place of gold on this screen.
        Singleton<UIManager>.Instance.ShowPanel(NameDef.TreasurePanel, NameDef.ChallengePanel);
        Singleton<UIManager>.Instance.ShowPanel(NameDef.GiftBtnPanel, NameDef.ChallengePanel);
    }

    private void ButtonClick(GameObject go)
    {
        if (go == btnFight.gameObject)
        {
            Fight();
        }
        else if (go == btnClose.gameObject)
        {
            Hide();
            Singleton<UIManager>.Instance.HidePanel(NameDef.RolePanel);
            Singleton<UIManager>.Instance.ShowPanel(NameDef.PassSelectPanel);
            Singleton<UIManager>.Instance.ShowPanel(NameDef.TreasurePanel);
        }
    }

    private void Fight()
    {
        RoleShowCenter.RoleInfo info = RoleShowCenter.Instance.GetShowRole();
        if (DataCenter.Instance.Get_PlayerData().pRoleLv[info.id] % 100 < 1)
        {
            // RolePanel's arrows can show a hero that is still locked.
            TipPanel tipPanel = (TipPanel)Singleton<UIManager>.Instance.ShowPanel(NameDef.TipPanel);
            tipPanel.SetContent(string.Empty, "请先解锁这个角色");
            return;
        }
        // The cost of a fight (e.g. energy), if the button carries one; when short, DoUse offers
        // the matching gift and the fight does not start.
        ItemUse cost = btnFight.GetComponent<ItemUse>();
        if (cost != null && !cost.DoUse())
        {
            return;
        }

        SetFightRole();

        // As the tutorial's own fight start: every menu panel is closed before the game loads.
        Hide();
        Singleton<UIManager>.Instance.HidePanel(NameDef.RolePanel);
        Singleton<UIManager>.Instance.HidePanel(NameDef.TreasurePanel);
        Singleton<UIManager>.Instance.HidePanel(NameDef.GiftBtnPanel);
        Singleton<UIManager>.Instance.HidePanel(NameDef.GiftPanel);
        Singleton<UIManager>.Instance.HidePanel(NameDef.ShopPanel);
        Singleton<UIManager>.Instance.HidePanel(NameDef.GetPanel);
        Singleton<UIManager>.Instance.HidePanel(NameDef.PassSelectPanel);
        Singleton<UIManager>.Instance.HidePanel(NameDef.MainPanel);
        SingletonNoMono<GameSceneManager>.Instance.LoadNextScene(NameDef.Game);
    }

    /// <summary>
    /// A fresh battle state for the shown hero at its level. The tutorial's own fight start (GuidPanel steps 4
    /// and 13) bypasses Fight and hands it on too.
    /// </summary>
    public static void SetFightRole()
    {
        RoleShowCenter.RoleInfo info = RoleShowCenter.Instance.GetShowRole();
        int roleId = int.Parse(info.key);
        DynamicLevelData levelData = new DynamicLevelData();
        levelData.pId = roleId * 100 + DataCenter.Instance.Get_PlayerData().pRoleLv[info.id] % 100;
        levelData.pPlayerSrcId = roleId;
        DataCenter.Instance.Set_LevelData(levelData);
    }
}
