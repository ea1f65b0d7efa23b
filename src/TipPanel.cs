using UnityEngine;

/// <summary>
/// Message box with a title, a text and OK / close buttons. OK closes the box and then runs the
/// action given to SetContent (e.g. opening a gift offer); close only closes it.
/// </summary>
public class TipPanel : AbstractPanel
{
    public delegate void GiftDelegate();

    private UIText txtTitle;
    private UIText txtContent;
    private UIButton btnOk;
    private UIButton btnClose;
    private GiftDelegate onOk;

    protected override void OnInit()
    {
        base.OnInit();
        txtTitle = GetComponent<UIText>("Title");
        txtContent = GetComponent<UIText>("Content");
        btnOk = GetComponent<UIButton>("BtnOk");
        btnOk.OnBindEventClick(ButtonClick);
        btnClose = GetComponent<UIButton>("BtnClose");
        btnClose.OnBindEventClick(ButtonClick);
    }

    /// <summary>
    /// Shows the texts; onOk (may be null) runs when OK is pressed. Each call replaces the last.
    /// </summary>
    public void SetContent(string title, string content, GiftDelegate onOk = null)
    {
        txtTitle.SetText(title);
        txtContent.SetText(content);
        this.onOk = onOk;
    }

    private void ButtonClick(GameObject go)
    {
        if (go == btnOk.gameObject)
        {
            GiftDelegate action = onOk;
            onOk = null;
            Hide();
            if (action != null)
            {
                action();
            }
        }
        else if (go == btnClose.gameObject)
        {
            onOk = null;
            Hide();
        }
    }
}
