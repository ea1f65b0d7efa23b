/*
 * String constants shared by callers so that panel, scene and event names are spelled one way.
 * Panel names are passed to UIManager and compared by GiftBtnPanel; scene and event names follow.
 */
using UnityEngine;
using BaseLib;

public class NameDef {
	//PANEL
	public const string LoadingPanel = "LoadingPanel";
    /// <summary>
    /// Each panel value equals its constant name; GiftBtnPanel compares against MainPanel,
    /// PassSelectPanel and ChallengePanel to choose its buttons.
    /// </summary>
    public const string MainPanel = "MainPanel";
    public const string DemoPanel = "DemoPanel";
    public const string SignPanel = "SignPanel";
    public const string TipPanel = "TipPanel";
    public const string RolePanel = "RolePanel";
    public const string RoleInfoPanel = "RoleInfoPanel";
    public const string SettingPanel = "SettingPanel";
    public const string AboutPanel = "AboutPanel";
    public const string PassSelectPanel = "PassSelectPanel";
    public const string ChallengePanel = "ChallengePanel";
    public const string TreasurePanel = "TreasurePanel";
    public const string ShopPanel = "ShopPanel";

    public const string GiftBtnPanel = "GiftBtnPanel";
    public const string GiftPanel = "GiftPanel";
    public const string GetPanel = "GetPanel";
    public const string GamePanel = "GamePanel";
    public const string PausePanel = "PausePanel";
    public const string WarnPanel = "WarnPanel";
    public const string WinPanel = "WinPanel";
    public const string LosePanel = "LosePanel";
    public const string RebornPanel = "RebornPanel";
    public const string BeginPanel = "BeginPanel";
    public const string GuidPanel = "GuidPanel";
    public const string CJTipsPanel = "CJTipsPanel";
    //SCENE
    public const string Main = "Main";
    /// <summary>
    /// The Game constant refers to a scene named Game2, so a rename must match the scene.
    /// </summary>
    public const string Game = "Game2";
    //EVENT
    public const string LevelData_Evt = "LevelData_Evt";
    public const string PlayerData_Evt = "PlayerData_Evt";
    public const string SystemData_Evt = "SystemData_Evt";
    public const string Crit_Evt = "Crit_Evt";
    public const string Win_Evt = "Win_Evt";
    public const string Drop_AnimEnd_Evt = "Drop_AnimEnd_Evt";
    public const string Loading_Percent_Evt = "Loading_Percent_Evt";
    public const string Upgrade_Success_Evt = "Upgrade_Success_Evt";
}
