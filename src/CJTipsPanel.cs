/*
 * Tip dialog with a close button and a confirm button that hands each click to the OnTipCancel or
 * OnTipConfirm callback held on AndroidCaller.Instance.
 */
using UnityEngine;

public class CJTipsPanel : AbstractPanel 
{
    private UIButton BtnClose;
    private UIButton Btn;

    protected override void OnInit()
    {
        base.OnInit();

        BtnClose = GetComponent<UIButton>("BtnClose");
        BtnClose.OnBindEventClick(ButtonClick);

        Btn = GetComponent<UIButton>("Btn");
        Btn.OnBindEventClick(ButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    private void ButtonClick(GameObject go)
    {
        // Compares GameObject references, so only these two buttons trigger a branch.
        if (go == BtnClose.gameObject)
        {
           // Only this branch hides the panel; confirming leaves it shown.
           this.Hide();

           // Either callback may be unset, in which case the click has no further effect.
           if (AndroidCaller.Instance.OnTipCancel != null)
           {
               AndroidCaller.Instance.OnTipCancel(go);
           }
        }
        else if (go == Btn.gameObject)
        {
            if (AndroidCaller.Instance.OnTipConfirm != null)
            {
                AndroidCaller.Instance.OnTipConfirm(go);
            }
        }
    }


}
