/*
 * Revive prompt with two layouts chosen on each show. If the player holds revive pills, it shows
 * their count and the revive button; otherwise it shows the paid cost area and the buy button.
 * Using a pill spends and saves it, then revives through NoGiftRebornCallBack. Buying goes through
 * Payment.Pay with RebornCallBack, and closing hands over to LosePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RebornPanel : AbstractPanel {
    private GameObject costTitleObj;
    private GameObject rebornPillPanel;
    private GameObject costPanel;

	private UIButton btnClose;
	private UIButton btnReborn;
	private UIButton btnBuy;

    private Text textRebornNum;
    private Image textFee;
    private Text feeNum;

    public RebornPanel() { }

    protected override void OnInit() {
		base.OnInit();

        costTitleObj = transform.Find("MoneyReborn/TextFee").gameObject;
        costTitleObj.SetActive(false);

		btnClose     = GetComponent<UIButton>("BtnClose");
		btnClose    .OnBindEventClick(ButtonClick);
		btnReborn    = GetComponent<UIButton>("BtnReborn");
		btnReborn   .OnBindEventClick(ButtonClick);
		btnBuy       = GetComponent<UIButton>("BtnBuy");
		btnBuy      .OnBindEventClick(ButtonClick);

        rebornPillPanel = transform.Find("MoneyReborn/Bottom2").gameObject;
        textRebornNum = rebornPillPanel.transform.Find("Num").GetComponent<Text>();

        costPanel = transform.Find("MoneyReborn/Bottom1").gameObject;
        textFee = GetComponent<Image>("MoneyReborn/TextFee");
        feeNum = GetComponent<Text>("MoneyReborn/TextFee/FeeNum");
        // When ShowTipHD_Function returns 1, the fee image and its number are drawn at half their
        // current alpha. This happens here in OnInit, not on show, so repeated shows do not keep
        // dimming them.
        if (null != textFee && 1 == AndroidCaller.Instance.ShowTipHD_Function()) {
			textFee.color = new Color(textFee.color.r,
					textFee.color.g, textFee.color.b,
					textFee.color.a/2);
		}
        if (null != feeNum.GetComponent<Text>() && 1 == AndroidCaller.Instance.ShowTipHD_Function()) {
			feeNum.color = new Color(feeNum.color.r, feeNum.color.g, feeNum.color.b, feeNum.color.a/2);
		}
    }

    protected override void OnShow() {
        base.OnShow();

        // Everything is hidden first so that only the branch chosen below is visible, whatever
        // state the previous show left.
        costTitleObj.SetActive(false);
        btnReborn.gameObject.SetActive(false);
        btnBuy.gameObject.SetActive(false);
        rebornPillPanel.SetActive(false);
        costPanel.SetActive(false);

        //是否有复活药
        if (0 < DataCenter.Instance.Get_PlayerData().pRebornPill) {
            rebornPillPanel.SetActive(true);
            btnReborn.gameObject.SetActive(true);
            textRebornNum.text = DataCenter.Instance.Get_PlayerData().pRebornPill.ToString();
        } else {
            costTitleObj.SetActive(true);
            costPanel.SetActive(true);
            btnBuy.gameObject.SetActive(true);
        }
    }

    protected override void OnHide() {
        base.OnHide();

        rebornPillPanel.SetActive(false);
        costPanel.SetActive(false);
    }

    private void ButtonClick(GameObject go) {
        //返回
        if (go == btnClose.gameObject) {
            Hide();
            Singleton<UIManager>.Instance.ShowPanel("LosePanel");
        } else if (go == btnReborn.gameObject) {
            //复活
            DataCenter.Instance.Get_PlayerData().pRebornPill--;
            DataCenter.Instance.Get_PlayerData().Save();

            NoGiftRebornCallBack();
        } else if (go == btnBuy.gameObject) {
            //购买复活药
            Payment.Pay("1", RebornCallBack);
        }
    }

    void RebornCallBack() {
        Hide();
        ItemConfig itemConfig = GetComponent<ItemConfig>();
        if (itemConfig != null) {
            itemConfig.SaveItem();
        }
    }

    /// <summary>
    /// After hiding the panel and playing the revive sound, this resumes game time, re-shows the
    /// touch control and revives the player. The final step calls a static Java method through
    /// AndroidJavaClass, which needs the Android runtime.
    /// </summary>
    void NoGiftRebornCallBack() {
        Hide();
        AudioManager.Instance.PlayAudio(AudioNameDef.REBORN, false, true, AudioType.Sound);
        SingletonNoMono<GameSceneManager>.Instance.TimeResume();
        SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(true);
        SingletonNoMono<RoleService>.Instance.GetPlayer().Reborn();

        AndroidJavaClass jc = new AndroidJavaClass("com.Funny.PaymentCtl");
        jc.CallStatic("RebornCallBack", "RebornCallBack");
    }
}
