using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the bar's width as a share of the full width, which is read once in OnInit.
/// </summary>
public class HpImage : UIBase
{
    float fullBloodSizeX;               // 满血的尺寸
    float hpPer = -1;                   // -1 until the first SetHp, so that call always sets the width
    RectTransform hpRect;

    protected override void OnInit()
    {
        base.OnInit();
        hpRect = transform.rectTransform();
        fullBloodSizeX = hpRect.sizeDelta.x;
    }

    /// <summary>
    /// 设置血量百分比
    /// </summary>
    /// <param name="hpPercent"></param>
    public void SetHp(float hpPercent)
    {
        // Out-of-range values are ignored and the bar keeps its width. For example, 0.5 on a
        // 200-wide bar gives 100.
        if (hpPercent < 0 || hpPercent > 1)
        {
            return;
        }

        if (hpPer != hpPercent)
        {
            hpPer = hpPercent;
            hpRect.sizeDelta = new Vector2(fullBloodSizeX * hpPer, hpRect.sizeDelta.y);
        }
    }

}
