/*
 * Menu scene. On the first entry in a run it shows BeginPanel; on later entries it opens the
 * panels chosen by s_curSkipUI. It always plays background music.
 */
using UnityEngine;

public class MainScene : AbsScene
{
    public enum SkipUI
    {
        MainPanel,
        RoleInfoPanel
    }
    /// <summary>
    /// Set this before loading the scene to choose which panels open. Setup resets it to MainPanel
    /// after each use.
    /// </summary>
    public static SkipUI s_curSkipUI;

    public MainScene(string name) : base(name)
    { }

    /// <summary>
    /// This is static, so it outlives scene instances and stays false for the rest of the run after
    /// the first Setup.
    /// </summary>
    private static bool isFirstInGame = true;

    public override void Setup()
    {
        base.Setup();
        // A new ClickScreenFingers object is created on every Setup.
        GameObject blockScreenFingers = new GameObject("ClickScreenFingers");
        blockScreenFingers.AddComponent<ClickScreenFingers>();
        if (isFirstInGame)
        {
            Singleton<UIManager>.Instance.ShowPanel("BeginPanel", null);
            isFirstInGame = false;
        }
        else
        {
            switch (s_curSkipUI)
            {
                case SkipUI.MainPanel:
                    Singleton<UIManager>.Instance.ShowPanel("MainPanel", null);
                    Singleton<UIManager>.Instance.ShowPanel("TreasurePanel", null);
                    break;
                case SkipUI.RoleInfoPanel:
                    Singleton<UIManager>.Instance.ShowPanel("RoleInfoPanel", null);
                    Singleton<UIManager>.Instance.ShowPanel("RolePanel", null);
                    Singleton<UIManager>.Instance.ShowPanel("TreasurePanel", null);
                    break;
            }
            s_curSkipUI = SkipUI.MainPanel;
        }

        AudioManager.Instance.PlayAudio(AudioNameDef.BACKGROUND, true, true, AudioType.BgMusic);
    }

    public override void Uninstall()
    {
        base.Uninstall();
        AudioManager.Instance.ClearAllAudio();
    }
}
