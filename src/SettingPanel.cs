/*
 * Panel that toggles the player's music and sound flags and opens or closes other panels. OnInit
 * binds all four buttons to one ButtonClick handler, which tells them apart by the clicked
 * GameObject. Each toggle writes the changed PlayerData back through Set_PlayerData before
 * RefreshSwitches redraws the On/Off children from the stored flags. OnShow redraws them too, so
 * the switches match the data each time the panel opens.
 */
using UnityEngine;

/// <summary>
/// Settings: music and sound switches saved in PlayerData (playMusic, playSound), the about
/// screen and close. Each switch shows its state with its "On" / "Off" children.
/// </summary>
public class SettingPanel : AbstractPanel
{
    private UIButton btnMusic;
    private UIButton btnSound;
    private UIButton btnAbout;
    private UIButton btnClose;

    /// <summary>
    /// UIBase.GetComponent returns null for a missing child, so each of the four child names must
    /// exist or the bind call that follows throws.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        btnMusic = GetComponent<UIButton>("BtnMusic");
        btnMusic.OnBindEventClick(ButtonClick);
        btnSound = GetComponent<UIButton>("BtnSound");
        btnSound.OnBindEventClick(ButtonClick);
        btnAbout = GetComponent<UIButton>("BtnAbout");
        btnAbout.OnBindEventClick(ButtonClick);
        btnClose = GetComponent<UIButton>("BtnClose");
        btnClose.OnBindEventClick(ButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        RefreshSwitches();
    }

    private void RefreshSwitches()
    {
        PlayerData playerData = DataCenter.Instance.Get_PlayerData();
        ShowSwitch(btnMusic, playerData.playMusic);
        ShowSwitch(btnSound, playerData.playSound);
    }

    private void ShowSwitch(UIButton btn, bool on)
    {
        // Find gives null for a missing child, so every switch button needs both an "On" and an
        // "Off" child.
        btn.transform.Find("On").gameObject.SetActive(on);
        btn.transform.Find("Off").gameObject.SetActive(!on);
    }

    private void ButtonClick(GameObject go)
    {
        PlayerData playerData = DataCenter.Instance.Get_PlayerData();
        if (go == btnMusic.gameObject)
        {
            playerData.playMusic = !playerData.playMusic;
            DataCenter.Instance.Set_PlayerData(playerData);
            // The settings open from the main menu, so its background music is the one to resume.
            if (playerData.playMusic)
            {
                AudioManager.Instance.PlayAudio(AudioNameDef.BACKGROUND, true, true, AudioType.BgMusic);
            }
            else
            {
                AudioManager.Instance.StopBackground();
            }
            RefreshSwitches();
        }
        else if (go == btnSound.gameObject)
        {
            playerData.playSound = !playerData.playSound;
            // Only the flag changes here; MonsterAudioManger checks playSound on each play, so no
            // playing sound is stopped.
            DataCenter.Instance.Set_PlayerData(playerData);
            RefreshSwitches();
        }
        else if (go == btnAbout.gameObject)
        {
            Singleton<UIManager>.Instance.ShowPanel(NameDef.AboutPanel);
        }
        else if (go == btnClose.gameObject)
        {
            Hide();
        }
    }
}
