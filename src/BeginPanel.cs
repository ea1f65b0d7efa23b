/*
 * Start screen whose start button stays disabled until a position tween finishes; clicking it then
 * hides this panel and shows MainPanel and TreasurePanel through UIManager.
 */
using UnityEngine;

public class BeginPanel : AbstractPanel
{
    private UIButton m_StartBtn;
    private UGUI.UITweenPosition m_TweenPosition;

    protected override void OnInit()
    {
        base.OnInit();

        m_StartBtn = GetComponent<UIButton>("StartButton");
        m_StartBtn.OnBindEventClick(OnButtonClick);
        m_StartBtn.enabled = false;

        m_TweenPosition = GetComponent<UGUI.UITweenPosition>("10025/2/2");
        m_TweenPosition.AddOnFinished(OnTweenFinish);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Disabled again in each OnShow, so the button becomes usable only after OnTweenFinish
        // runs.
        m_StartBtn.enabled = false;
    }

    private void OnTweenFinish(UGUI.UITweenerBase data)
    {
        m_StartBtn.enabled = true;
    }

    private void OnButtonClick(GameObject go)
    {
        Hide();
        Singleton<UIManager>.Instance.ShowPanel("MainPanel", null);
        Singleton<UIManager>.Instance.ShowPanel("TreasurePanel", null);
    }


}
