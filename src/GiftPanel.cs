/*
 * Shows queued gift offers one at a time. SetData appends a gift name to a static queue and
 * displays the child of "Panel" whose name matches the queue head. It then styles that gift's
 * price tip, the close button and the pay-button label from AndroidCaller values. Hide deactivates
 * and dequeues the head, then calls SetData(null) so the next queued gift appears; once the queue
 * is empty the panel is hidden and game time resumes unless WinPanel is showing. Pay clicks either
 * spend diamonds or go through Payment, and PayFinish grants items before dequeuing.
 */
using System.Collections.Generic;
using BaseLib;
using UnityEngine;
using UnityEngine.UI;

public class GiftPanel : AbstractPanel
{
    /// <summary>
    /// Static, so gift objects and the queue are shared by every panel instance; keyed by child
    /// GameObject name, and a later OnInit overwrites entries with the same name.
    /// </summary>
    static Dictionary<string, GameObject> mGiftPanelMap = new Dictionary<string, GameObject>();
    /// <summary>
    /// First-in, first-out list of gift names waiting to be displayed; index 0 is the gift
    /// currently shown, and the click and payment handlers act on it.
    /// </summary>
    static List<string> mGiftNameArr = new List<string>();

    private UIButton btnPay;
    private UIButton btnPayHalf;
    private UIButton btnPayAll;
    private UIButton btnClose;

    private UIText Num1;
    private UIText Num2;
    private UIText Num3;
    private UIText Num4;
    private UIText Num5;
    void Start()
    {
    }
    void Update()
    {
    }

    protected override void OnInit()
    {
        base.OnInit();
        btnPay= GetComponent<UIButton>("BtnPay");
        btnPay.OnBindEventDown(ButtonClick);
        btnPayHalf = GetComponent<UIButton>("BtnPayHalf");
        btnPayHalf.OnBindEventDown(ButtonClick);
        btnPayAll = GetComponent<UIButton>("BtnPayAll");
        btnPayAll.OnBindEventDown(ButtonClick);
        btnClose = GetComponent<UIButton>("BtnClose");
        btnClose.OnBindEventDown(ButtonClick);

        Num1= GetComponent<UIText>("Numbers/Num1");
        Num2 = GetComponent<UIText>("Numbers/Num2");
        Num3 = GetComponent<UIText>("Numbers/Num3");
        Num4 = GetComponent<UIText>("Numbers/Num4");
        Num5 = GetComponent<UIText>("Numbers/Num5");

        // Registers every child of "Panel" as a gift and hides it, so only the one SetData
        // activates is visible.
        Transform _Transform = transform.Find("Panel");
        for (int i = 0;i< _Transform.GetChildCount(); i++) {
            var go = _Transform.GetChild(i).gameObject;
            if (mGiftPanelMap.ContainsKey(go.name)) {
                mGiftPanelMap[go.name] = go.gameObject;
            }
            else {
                mGiftPanelMap.Add(go.name, go.gameObject);
            }
            go.SetActive(false);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        Num1.SetText(ActivityOnlineCtl.instance.AddCharsFirst);
        Num2.SetText(ActivityOnlineCtl.instance.AddCharsSecond);
        Num3.SetText(ActivityOnlineCtl.instance.AddCharsThird);
        Num4.SetText(ActivityOnlineCtl.instance.AddCharsFourth);
        Num5.SetText(ActivityOnlineCtl.instance.AddCharsFifth);
    }

    public override void SetData(object data = null)
    {
        base.SetData(data);
        // Null data adds nothing and only refreshes from the queue, which is how Hide advances to
        // the next gift.
        if (data != null)
        {
            mGiftNameArr.Add((string)data);
        }
        for (int i = 0; i < mGiftNameArr.Count; i++)
        {
            Debug.Log("礼包队列"+i+":"+ mGiftNameArr[i]);
        }
        if (mGiftNameArr.Count > 0)
        {
            GameObject go = mGiftPanelMap[mGiftNameArr[0]];
            if (go != null)
            {
                // Calls the base OnShow rather than this class's override, so the Num texts are
                // not refreshed here.
                base.OnShow();
                go.SetActive(true);

                if (go.name == "新手礼包")
                {
                    Text PriceNum = go.transform.Find("PriceTip/PriceNum").GetComponent<Text>();
                    if (AndroidCaller.Instance.NewHand_Function()==0) {
                        PriceNum.text = "0.02";
                    }
                    else {
                        PriceNum.text = "0.1";
                    }
                   
                }

                // The returned string is parsed as the alpha; for example "0" makes the price tip
                // fully transparent and "1" makes it opaque.
                float PriceTipAlpha = float.Parse(AndroidCaller.Instance.Call("SHOWTIP", null, "1"));
                go.transform.Find("PriceTip").GetComponent<Image>().color = new Color(1, 1, 1, PriceTipAlpha);
                float CloseBtnAlpha = float.Parse(AndroidCaller.Instance.Call("SHOWCLOSE", null,"1"));
                btnClose.GetComponent<Image>().color = new Color(1, 1, 1, CloseBtnAlpha);
                // A zero alpha also deactivates the close button, so it cannot be clicked while it
                // is invisible.
                if (CloseBtnAlpha == 0) {
                    btnClose.gameObject.SetActive(false);
                }
                else {
                    btnClose.gameObject.SetActive(true);
                }
                

                // A value of 0 shows GetText, 2 shows QiangGouText, and any other value shows
                // BuyText, so exactly one label is active.
                int UIType = AndroidCaller.Instance.Buy_Function();
                if (UIType == 0) {
                    btnPay.transform.Find("BuyText").gameObject.SetActive(false);
                    btnPay.transform.Find("GetText").gameObject.SetActive(true);
                    btnPay.transform.Find("QiangGouText").gameObject.SetActive(false);
                }
                else if (UIType == 2)
                {
                    btnPay.transform.Find("BuyText").gameObject.SetActive(false);
                    btnPay.transform.Find("GetText").gameObject.SetActive(false);
                    btnPay.transform.Find("QiangGouText").gameObject.SetActive(true);
                }
                else
                {
                    btnPay.transform.Find("BuyText").gameObject.SetActive(true);
                    btnPay.transform.Find("GetText").gameObject.SetActive(false);
                    btnPay.transform.Find("QiangGouText").gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.LogError("找不到该礼包");
                Hide();
            }
        }
        else
        {
            // With the queue empty the panel is hidden, and time and the EasyTouch control are
            // restored only when WinPanel is not showing.
            visible = false;
            if (!Singleton<UIManager>.Instance.IsShow("WinPanel"))
            {
                SingletonNoMono<GameSceneManager>.Instance.TimeResume();
                SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(true);
            }
        }
    }

    public override void Hide()
    {
        // Removes the gift currently displayed; SetData(null) then shows the next one or closes
        // the panel.
        if (mGiftNameArr.Count >= 1)
        {
            GameObject go = mGiftPanelMap[mGiftNameArr[0]];
            if (go != null)
            {
                go.SetActive(false);
            }
            mGiftNameArr.RemoveAt(0);
        }
        SetData(null);
    }

    protected override void OnHide() { }

    void ButtonClick(GameObject go)
    {
        // BtnPay always starts a purchase; BtnPayHalf does so only when ScreenControl returns 1
        // and BtnPayAll only when it returns 2, otherwise those clicks do nothing.
        if (go.name == btnPay.gameObject.name
            || (go.name == btnPayHalf.gameObject.name && AndroidCaller.Instance.ScreenControl() == 1)
            || (go.name == btnPayAll.gameObject.name && AndroidCaller.Instance.ScreenControl() == 2)
            )
        {
            GameObject go2 = mGiftPanelMap[mGiftNameArr[0]];
            PlayerData data = DataCenter.Instance.Get_PlayerData();
            // This gift is bought with 299 in-game diamonds instead of through Payment; for
            // example, 300 diamonds leaves 1 and the role is bought.
            if (go2.name == "加比纳")
            {
                if (data.pDiamond >= 299)
                {
                    data.pDiamond -= 299;
                    DataCenter.Instance.Set_PlayerData(data);
                    MainPanel mainPanel = (MainPanel)Singleton<UIManager>.Instance.GetPanel("MainPanel");
                    mainPanel.BuyRole();
                    Hide();
                }
                else
                {
                    // With too few diamonds the tip is shown and the gift stays at the head of the
                    // queue.
                    TipPanel tipPanel = (TipPanel)Singleton<UIManager>.Instance.ShowPanel("TipPanel");
                    tipPanel.SetContent(string.Empty, "钻石数量不足");
                        return;
                }
            }
            else
            {
                PayConfig payConfig = mGiftPanelMap[mGiftNameArr[0]].GetComponent<PayConfig>();
                // A gift without a PayConfig is granted at once, as if payment had succeeded.
                if (payConfig == null)
                {
                    PayFinish();
                    return;
                }
                // PayFinish is passed as the callback, so items are granted and the queue advances
                // when the payment reports completion.
                Payment.Pay(payConfig.计费点+"",PayFinish);
            }
        }
        else if(go.name == btnClose.gameObject.name)
        {
            GameObject go2 = mGiftPanelMap[mGiftNameArr[0]];
            // The diamond gift has no payment to cancel, so only Hide runs for it.
            if (go2.name != "加比纳")
            {
                PayConfig payConfig = mGiftPanelMap[mGiftNameArr[0]].GetComponent<PayConfig>();
                Payment.PayCancel(payConfig.计费点 + "");
            }
            Hide();
        }
    }

    public void PayFinish()
    {
        // Acts on the queue head, so it must run while the paid gift is still first in
        // mGiftNameArr.
        ItemConfig itemConfig = mGiftPanelMap[mGiftNameArr[0]].GetComponent<ItemConfig>();
        UpdateConfig updateConfig = mGiftPanelMap[mGiftNameArr[0]].GetComponent<UpdateConfig>();
        if (itemConfig != null)
        {
            itemConfig.SaveItem();
        }
        // The gift is dequeued only when it carries an UpdateConfig; otherwise it stays displayed
        // after its items are saved.
        if (updateConfig != null)
        {
            Hide();
        }
    }
}
