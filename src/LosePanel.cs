/*
 * Shows the defeat screen. While it is visible, game time is paused and touch input is hidden. It
 * plays the lose music and reports the failure. Its buttons either restart the level or go back to
 * the main scene.
 */
using UnityEngine;

public class LosePanel : AbstractPanel
{
    private UIButton BtnClose;
    private UIButton BtnUpGrade;
    private UIButton BtnRestart;

    protected override void OnInit()
    {
        base.OnInit();
        BtnClose = GetComponent<UIButton>("BtnClose");
        BtnClose.OnBindEventClick(ButtonClick);
        BtnUpGrade = GetComponent<UIButton>("BtnUpGrade");
        BtnUpGrade.OnBindEventClick(ButtonClick);
        BtnRestart = GetComponent<UIButton>("BtnRestart");
        BtnRestart.OnBindEventClick(ButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        //隐藏游戏
        SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(false);
        SingletonNoMono<GameSceneManager>.Instance.TimeStop();

        //播放背景音乐
        AudioManager.Instance.StopBackground();
        // The lose track replaces the background music. The failure report below sends the level
        // config id modulo 20 as text, so id 23 is reported as "3".
        AudioManager.Instance.PlayAudio(AudioNameDef.LOSEUI, false, true, AudioType.BgMusic);

        //发送失败消息
        AndroidCaller.Instance.FailLevel((DataCenter.Instance.Get_PlayerData().pLevelConfigId % 20).ToString());
    }

    /// <summary>
    /// Undoes the pause and input hiding done in OnShow, so play resumes only once this panel is
    /// hidden.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(true);
        SingletonNoMono<GameSceneManager>.Instance.TimeResume();
    }

    private void ButtonClick(GameObject go)
    {
        if (go == BtnClose.gameObject)
        {
        }
        else if (go == BtnUpGrade.gameObject)
        {
            // Time and touch input are resumed here as well before the scene loads. s_curSkipUI is
            // set to RoleInfoPanel after the Main scene is requested.
            Hide();
            SingletonNoMono<GameSceneManager>.Instance.TimeResume();
            SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(true);
            SingletonNoMono<GameSceneManager>.Instance.LoadNextScene("Main");
            MainScene.s_curSkipUI = MainScene.SkipUI.RoleInfoPanel;
        }
        else if (go == BtnRestart.gameObject)
        {
            Hide();
            SingletonNoMono<GameSceneManager>.Instance.TimeResume();
            SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(true);
            SingletonNoMono<GameSceneManager>.Instance.LoadNextScene("Game2");
        }
    }
}
