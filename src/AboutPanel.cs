/*
 * Shows about text taken from AndroidCaller.Instance.AboutInfo() on each OnShow, and hides itself
 * when its close button is clicked.
 */
using UnityEngine;

public class AboutPanel : AbstractPanel 
{
    private UIButton btnClose;
    private UIText txtAbout;

    protected override void OnInit()
    {
        base.OnInit();
        btnClose = GetComponent<UIButton>("BtnClose");
        btnClose.OnBindEventClick(ButtonClick);

        txtAbout = GetComponent<UIText>("AboutText");
    }

    protected override void OnShow()
    {
        base.OnShow();

        txtAbout.SetText(AndroidCaller.Instance.AboutInfo());
    }
    
    private void ButtonClick(GameObject go)
    {
        // Matches by name, not by object reference.
        if (go.name == btnClose.gameObject.name)
        {
            this.Hide();
        }
    }
}
