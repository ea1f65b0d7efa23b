using UnityEngine;

public class WarnPanel : AbstractPanel
{
    protected override void OnShow()
    {
        base.OnShow();
    }

    float timeToClose;
    void Update()
    {
        // Closes after just over 2 seconds. Unscaled time keeps the count running while the game
        // is paused. The counter is reset before Hide so the next show starts from zero.
        if(timeToClose <= 2.0f)
        {
            timeToClose += Time.unscaledDeltaTime;
        }
        else
        {
            timeToClose = 0;
            Hide();
        }
    }
}
