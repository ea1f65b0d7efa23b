/*
 * Hides the panel after just over two seconds of unscaled time, so a zero time scale does not hold
 * it open.
 */
using UnityEngine;

public class WarnPanel : AbstractPanel
{
    protected override void OnShow()
    {
        base.OnShow();
    }

    float shownTime;
    void Update()
    {
        if(shownTime <= 2.0f)
        {
            shownTime += Time.unscaledDeltaTime;
        }
        else
        {
            shownTime = 0;
            Hide();
        }
    }
}
