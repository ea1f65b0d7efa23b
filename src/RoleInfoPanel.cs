/*
 * Role details panel for the role currently selected in RoleShowCenter. It shows three skill
 * icons, per-level property rows and one of three actions: buy the role, upgrade one level, or
 * jump straight to the level cap. Each role's progress is one int in PlayerData.pRoleLv, read as a
 * hundreds part plus a level in the last two digits. Level 0 means not owned and 20 is the cap.
 * Every change writes PlayerData back and calls RefreshPanel, which updates the property rows and,
 * through SetButtonActive, the buttons and the price labels that the click handler later parses
 * back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RoleInfoPanel : AbstractPanel {

	private UIButton btnClose;
	private UIButton m_BtnMax;
	private UIButton m_BtnUpgrade;
	private UIButton m_BtnBuy;
    private Image skill1;
    private Image skill2;
    private Image skill3;

	private UIText m_GoldTxt;
	private UIText m_DimandTxt;
	private Image  m_LockImg;

	private Image m_GoldImg; 
	private Image m_DiamondImg; 
	private UIText m_UpgradeTxt;
	
	/// <summary>
	/// Set by RoleChange and used as the index into pRoleLv by every buy and upgrade path.
	/// </summary>
	private RoleShowCenter.RoleInfo m_RoleInfo;

	private PropertyItem[] m_PropertyItemArr;

	private GameObject m_upgradeEffObj;
	private SetRendererOrder m_upgradeEffRendererOrder;

    private Image textCost;

	public RoleInfoPanel() {
	}

	protected override void OnInit() {
		base.OnInit();

		btnClose    	= GetComponent<UIButton>("BtnClose");
		btnClose   		.OnBindEventClick(ButtonClick);
		m_BtnUpgrade 	= GetComponent<UIButton>("BtnUpgrade");
		m_BtnUpgrade  	.OnBindEventClick(ButtonClick);
		m_BtnMax 	 	= GetComponent<UIButton>("BtnMax");
		m_BtnMax 	 	.OnBindEventClick(ButtonClick);
		m_BtnBuy     	= GetComponent<UIButton>("BtnBuy");
		m_BtnBuy    	.OnBindEventClick(ButtonClick);

        m_GoldTxt  = GetComponent<UIText>("BtnBuy/Gold");
        m_DimandTxt= GetComponent<UIText>("BtnBuy/Diamond");
		m_GoldTxt  = GetComponent<UIText>("BtnBuy/Gold/Num");
        m_DimandTxt= GetComponent<UIText>("BtnBuy/Diamond/Num");
		m_LockImg  = GetComponent<Image>("BtnBuy/Lock");

		m_GoldImg  = GetComponent<Image>("BtnUpgrade/Gold");
		m_DiamondImg = GetComponent<Image>("BtnUpgrade/Diamond");
		m_UpgradeTxt = GetComponent<UIText>("BtnUpgrade/TextCost");

        skill1 = GetComponent<Image>("Panel/Skill1/Image");
        skill2 = GetComponent<Image>("Panel/Skill2/Image");
        skill3 = GetComponent<Image>("Panel/Skill3/Image");

        textCost = GetComponent<Image>("BtnMax/TextCost");

		// Each PropertyItem under the panel is initialised once here; RefreshPanel later feeds
		// each one its own index i.
		m_PropertyItemArr = transform.GetComponentsInChildren<PropertyItem>();
		for(int i = 0,icnt = m_PropertyItemArr.Length;i < icnt;i++)
		{
			m_PropertyItemArr[i].Init();
		}

		if(m_upgradeEffObj == null)
		{
			// The level-up effect is created hidden as a child of this panel; OnShow later moves
			// it under RolePanel.
			m_upgradeEffObj = SingletonNoMono<ResourceManager>.Instance.CreateGameObject("Prefabs/Effects/UI_5013");
			m_upgradeEffObj.transform.parent = transform;

			m_upgradeEffRendererOrder = m_upgradeEffObj.AddComponent<SetRendererOrder>();
			
			m_upgradeEffObj.SetActive(false);
		}

        if (null != textCost.GetComponent<Image>() && 1 == AndroidCaller.Instance.ShowTipHD_Function()) {
			textCost.color = new Color(textCost.color.r, textCost.color.g, textCost.color.b, textCost.color.a/2);
		}
	}

	protected override void OnShow() {
		base.OnShow();

		RoleShowCenter.Instance.SetRoleChangeListen(RoleChange);
		RoleChange(RoleShowCenter.Instance.GetShowRole());

		// Only the first show moves the effect under RolePanel's Role node; afterwards its parent
		// differs and this is skipped. RolePanel is still hidden here, so it is found below the UI root.
		if(m_upgradeEffObj.transform.parent == transform)
		{
			Transform target = Singleton<UIManager>.Instance.root.Find("RolePanel/Role");
			m_upgradeEffObj.transform.parent = target;
			m_upgradeEffObj.transform.localPosition = Vector3.zero;
			m_upgradeEffObj.transform.localScale = Vector3.one;
		}
		
		// Each show puts the effect one above the panel's canvas sorting order.
		m_upgradeEffRendererOrder.SetSortingOrder(mCanvas.sortingOrder + 1);
	}

	protected override void OnHide() {
		base.OnHide();

		m_upgradeEffObj.SetActive(false);
	}

	private void RoleChange(RoleShowCenter.RoleInfo info) {
		m_RoleInfo = info;

		// The role's GlobalData entry is a '*'-separated list. Fields from index 3 on are skill
		// sprite names, and the first three of them fill the icons, so the entry needs at least
		// six fields.
		GlobalData tGD = GlobalData.GetGlobalDataDic()[info.key];
        
        List<string> skillList = new List<string>();
		string[] skillArr = tGD.value.Split('*');
		for(int i = 3,icnt = skillArr.Length;i < icnt;i++)
		{
			skillList.Add(skillArr[i]);
		}
        skill1.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/{0}", skillList[0]));
        skill1.SetNativeSize();
        skill2.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/{0}", skillList[1]));
        skill2.SetNativeSize();
        skill3.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/{0}", skillList[2]));
        skill3.SetNativeSize();

		int roleLv = DataCenter.Instance.Get_PlayerData().pRoleLv[m_RoleInfo.id];
		// This is the level within the tier. For 300 it is 0, so the preview uses 301 to show
		// level-1 properties; the stored value is not changed.
		int lv = roleLv - roleLv / 100 * 100;

		if(lv == 0) 
			roleLv++;
		
		RefreshPanel(roleLv);
	}
	
	// type 0使用道具 1花钱
	public void UpgradeHandler(int type)
	{
		// 直接升满级需先付费
		if(type == 1)
		{
			// Type 1 applies only once Payment calls back. Type 0 applies at once, with any
			// currency already taken by ButtonClick.
			Payment.Pay("7", ()=>UpgradeHandlerCallBack(type));
		}
		else 
		{
			UpgradeHandlerCallBack(type);
		}
	}

	void UpgradeHandlerCallBack(int type)
	{
		// 升级程度
		m_upgradeEffObj.SetActive(false);
		// Turning the effect off and on again restarts it, even when it is still active from a
		// previous upgrade.
		m_upgradeEffObj.SetActive(true);
		AudioManager.Instance.PlayAudio(AudioNameDef.LEVELUP, false, true, AudioType.Sound);
		
		PlayerData playerData = DataCenter.Instance.Get_PlayerData();
		int roleLv = playerData.pRoleLv[m_RoleInfo.id];
		
		// Type 0 adds one level. Otherwise the level part is set to 20 while keeping the tier,
		// e.g. 305 becomes 320.
		if(type == 0)
			roleLv ++;
		else
			roleLv = roleLv/100*100+20;
		
		playerData.pRoleLv[m_RoleInfo.id] = roleLv;
		DataCenter.Instance.Set_PlayerData(playerData);
		DataCenter.Instance.Set_UpgradeSuccessId(roleLv);
		RefreshPanel(roleLv);
	}

	void SetButtonActive()
	{
		int roleLv = DataCenter.Instance.Get_PlayerData().pRoleLv[m_RoleInfo.id];
		int lv = roleLv - roleLv / 100 * 100;

		// Upgrade and max are shown only for an owned role below the cap; buy is shown only at
		// level 0.
		m_BtnUpgrade.gameObject.SetActive(lv != 20 && lv != 0);
		m_BtnMax.gameObject.SetActive(lv != 20 && lv != 0);
		m_BtnBuy.gameObject.SetActive(lv == 0);
		if(m_BtnUpgrade.gameObject.activeInHierarchy)
		{
			// The upgrade cost comes from the RoleData row of the next level, e.g. 305 looks up
			// 306. Item 2 shows the gold icon and item 1 the diamond icon; with neither icon
			// shown, the upgrade is free.
			roleLv++;
			RoleData rd = RoleData.GetRoleDataDic()[roleLv];
			m_GoldImg.gameObject.SetActive(rd.item == 2);
			m_DiamondImg.gameObject.SetActive(rd.item == 1);
			m_UpgradeTxt.SetText(rd.num.ToString());
		}
		
		if(m_BtnBuy.gameObject.activeInHierarchy)
		{
			// When the buy button shows, the upgrade branch did not run, so roleLv is not
			// incremented. Its tier, e.g. 3 for 300, picks the GlobalData key "3_buy", whose value
			// holds the coin type and then the price.
			lv = roleLv / 100;
			string key = string.Format("{0}_buy", lv.ToString());
			GlobalData gd = GlobalData.GetGlobalDataDic()[key];
			string[] propList = gd.value.Split('*');
			int coinType = int.Parse(propList[0]);
			int value = int.Parse((propList[1]));
			// The Buy click reads the price back from these labels.
			m_GoldTxt.SetText(value.ToString());
			m_DimandTxt.SetText(value.ToString());
			// Coin type 0 shows the gold price, 1 the diamond price, and 2 or 3 the lock image
			// with no price. ButtonClick picks its branch from whichever label's parent is active.
			if(coinType == 0)
			{
				m_GoldTxt.transform.parent.gameObject.SetActive(true);
				m_DimandTxt.transform.parent.gameObject.SetActive(false);
				m_LockImg.gameObject.SetActive(false);
			}
			else if(coinType == 1)
			{
				m_GoldTxt.transform.parent.gameObject.SetActive(false);
				m_DimandTxt.transform.parent.gameObject.SetActive(true);
				m_LockImg.gameObject.SetActive(false);
			}
			else if(coinType == 2 || coinType == 3)
			{
				m_GoldTxt.transform.parent.gameObject.SetActive(false);
				m_DimandTxt.transform.parent.gameObject.SetActive(false);
				m_LockImg.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Ownership is granted by raising level 0 to 1 within the same tier, e.g. 300 becomes 301. Any
	/// price has already been taken by the caller.
	/// </summary>
	public void BuyRole()
	{
		PlayerData playerData = DataCenter.Instance.Get_PlayerData();
		int roleLv = playerData.pRoleLv[m_RoleInfo.id];
		
		roleLv++;
		
		playerData.pRoleLv[m_RoleInfo.id] = roleLv;
		DataCenter.Instance.Set_PlayerData(playerData);
		RefreshPanel(roleLv);
	}
	
	private void RefreshPanel(int roleLv)
	{
		for(int i = 0,icnt = m_PropertyItemArr.Length;i < icnt;i++)
		{
			m_PropertyItemArr[i].SetData(roleLv,i);
		}

		SetButtonActive();
	}

	private void ButtonClick(GameObject go){
		//返回
		if(go == btnClose.gameObject){
			Hide();
			Singleton<UIManager>.Instance.HidePanel("RolePanel");
			Singleton<UIManager>.Instance.ShowPanel("MainPanel");
            Singleton<UIManager>.Instance.ShowPanel("TreasurePanel");
		}
		// 升级
		else if(go.name == "BtnUpgrade"){
			PlayerData playerData = DataCenter.Instance.Get_PlayerData();

			// The price is parsed back from the label SetButtonActive wrote, and the currency is
			// chosen by which icon it left active.
			int price = int.Parse(m_UpgradeTxt.GetText());

			if(m_DiamondImg.gameObject.activeSelf)
			{
				if(playerData.pDiamond >= price)
				{
					playerData.pDiamond -= price;
					DataCenter.Instance.Set_PlayerData(playerData);
					UpgradeHandler(0);
				}
				else 
				{
					// When funds are short, nothing is spent; a tip opens whose action shows the
					// diamond gift offer.
					TipPanel tp = (TipPanel)Singleton<UIManager>.Instance.ShowPanel("TipPanel");
					tp.SetContent(string.Empty, "钻石数量不足", ()=>
					              {
											SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.货物, -1, GiftManager.PopGiftEvent.Arg.DIAMOND);
									});
				}
			}
			else if(m_GoldImg.gameObject.activeSelf)
			{
				if(playerData.pGold >= price)
				{
					playerData.pGold -= price;
					DataCenter.Instance.Set_PlayerData(playerData);
					UpgradeHandler(0);
				}
				else 
				{
					TipPanel tp = (TipPanel)Singleton<UIManager>.Instance.ShowPanel("TipPanel");
					tp.SetContent(string.Empty, "金币数量不足", ()=>
					              {
											SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.货物, -1, GiftManager.PopGiftEvent.Arg.GOLD);
									});
				}
			}
			else 
			{
				// With neither icon active, no currency is charged for this level.
				UpgradeHandler(0);
			}
		}
		// 直接升满级
		else if(go.name == "BtnMax")
		{
			UpgradeHandler(1);
		}
		// 购买角色
		else if(go.name == "BtnBuy"){ 
			PlayerData playerData = DataCenter.Instance.Get_PlayerData();

			// Diamond is checked first, then gold. With both hidden (coin type 2 or 3), the result
			// depends on AndroidCaller.GameUseFor.
			if(m_DimandTxt.transform.parent.gameObject.activeSelf)
			{
				int val = int.Parse(m_DimandTxt.GetText());
				if(playerData.pDiamond >= val)
				{
					playerData.pDiamond -= val;
					DataCenter.Instance.Set_PlayerData(playerData);
					BuyRole();
				}
				else 
				{
					TipPanel tp = (TipPanel)Singleton<UIManager>.Instance.ShowPanel("TipPanel");
					tp.SetContent(string.Empty, "钻石数量不足", ()=>
					              {
										SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.货物, -1, GiftManager.PopGiftEvent.Arg.DIAMOND);
									});
				}
			}
			else if(m_GoldTxt.transform.parent.gameObject.activeSelf)
			{
				int val = int.Parse(m_GoldTxt.GetText());
				if(playerData.pGold >= val)
				{
					playerData.pGold -= val;
					DataCenter.Instance.Set_PlayerData(playerData);
					BuyRole();
				}
				else 
				{
					TipPanel tp = (TipPanel)Singleton<UIManager>.Instance.ShowPanel("TipPanel");
					tp.SetContent(string.Empty, "金币数量不足", ()=>
					              {
											SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.货物, -1, GiftManager.PopGiftEvent.Arg.GOLD);
									});
				}
			}
			else if(AndroidCaller.Instance.GameUseFor == AndroidCaller.GameUse.BUSINEZZ)
			{
				// Role id 2 gets a tip telling the player to sign in on the second day; other
				// roles open the gift offer for that role.
				if(RoleShowCenter.Instance.GetShowRole().id == 2)
				{
					string content = "第二天签到解锁这个角色哦~";
					TipPanel tp = (TipPanel)Singleton<UIManager>.Instance.ShowPanel("TipPanel");
					tp.SetContent(string.Empty, content);
				}
				else 
				{
					SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.主界面, RoleShowCenter.Instance.GetShowRole().id, -1);
				}
			}
			else if(AndroidCaller.Instance.GameUseFor == AndroidCaller.GameUse.TELECOM)
			{
				string content = RoleShowCenter.Instance.GetShowRole().id == 2 ? "第二天签到解锁这个角色哦~" : "请到商店购买角色";
				TipPanel tp = (TipPanel)Singleton<UIManager>.Instance.ShowPanel("TipPanel");
				tp.SetContent(string.Empty, content);
			}
			else 
			{
				// Any other GameUseFor value grants the locked role with no charge.
				BuyRole();
			}
		}
	}
}
