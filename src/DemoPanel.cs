using UnityEngine;

/// <summary>
/// Demo screen. The tutorial only hides it by name before a fight; its close button hides it.
/// </summary>
public class DemoPanel : AbstractPanel
{
    private UIButton btnClose;

    protected override void OnInit()
    {
        base.OnInit();
        btnClose = GetComponent<UIButton>("BtnClose");
        btnClose.OnBindEventClick(ButtonClick);
    }

    private void ButtonClick(GameObject go)
    {
        if (go == btnClose.gameObject)
        {
            Hide();
        }
    }
}
