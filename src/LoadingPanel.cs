/*
 * Fills a progress bar from loading-percent messages and subscribes only while the panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanel : AbstractPanel
{
    private Image m_ProgressBar;

    protected override void OnInit()
    {
        base.OnInit();
        m_ProgressBar = GetComponent<Image>("ProgressBg/ProgressBar");
    }

    protected override void OnShow()
    {
        base.OnShow();

        SingletonNoMono<MessageCenter>.Instance.AddListener<float>("Loading_Percent_Evt", OnRefreshPercent);
    }

    private void OnRefreshPercent(float percent)
    {
        // The percent arrives on a 0–100 scale; 45 gives a fill of 0.45.
        m_ProgressBar.fillAmount = percent / 100f;
    }

    protected override void OnHide()
    {
        base.OnHide();
        // This removal pairs with the subscription in OnShow, so repeated shows don't stack
        // listeners.
        SingletonNoMono<MessageCenter>.Instance.RemoveListener<float>("Loading_Percent_Evt", OnRefreshPercent);
    }
}
