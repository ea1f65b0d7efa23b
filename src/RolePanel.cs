/*
 * Role preview screen. The left and right buttons step RoleShowCenter, which calls RoleChange to
 * show the selected model, name image and level, and to attach that role's effects once. While
 * shown, it also listens for "Upgrade_Success_Evt" and updates the level label from the int the
 * event carries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RolePanel : AbstractPanel {
	
	private UIButton BtnLeft;
	private UIButton BtnRight;

	public RoleSwitch roleSwitch;
	private Image roleName;
	private UIText roleLv;

	/// <summary>
	/// Keyed by role key. A present key means that role's effects were already created, so
	/// RoleChange never instantiates them twice.
	/// </summary>
	private Dictionary<string, GameObject> roleEffs = new Dictionary<string, GameObject>();

	public RolePanel() {
	}
	
	protected override void OnInit() {
		base.OnInit();
		
		BtnLeft    	= GetComponent<UIButton>("BtnLeft");
		BtnLeft    	.OnBindEventClick(ButtonClick);
		BtnRight    = GetComponent<UIButton>("BtnRight");
		BtnRight  	.OnBindEventClick(ButtonClick);

		roleName	= GetComponent<Image>("BottomName/Name");
		roleLv		= GetComponent<UIText>("BottomName/Level/Num");

		roleSwitch 	= transform.Find("Role").GetComponent<RoleSwitch>();
	}
	
	protected override void OnShow() {
		base.OnShow();

		RoleShowCenter.Instance.SetRoleChangeListen(RoleChange);
		RoleChange(RoleShowCenter.Instance.GetShowRole());

		// 监听升级
		SingletonNoMono<MessageCenter>.Instance.AddListener<int>("Upgrade_Success_Evt", OnRefeshRole);
	}

	void OnRefeshRole(int data) {
		// Only the last two digits are shown, e.g. 307 shows 7.
		int lv = data - data/100*100;
		roleLv.SetText(lv.ToString());
	}

	protected override void OnHide() {
		base.OnHide();

		// This removal pairs with the AddListener in OnShow, so repeated shows do not stack
		// handlers.
		SingletonNoMono<MessageCenter>.Instance.RemoveListener<int>("Upgrade_Success_Evt", OnRefeshRole);
	}

	private void RoleChange(RoleShowCenter.RoleInfo info) {
		roleSwitch.ShowRoleByIndex(info.id);

		roleName.sprite = Resources.Load("UITextrues/" + info.nameSrc2, typeof(Sprite)) as Sprite;

		PlayerData playerData = DataCenter.Instance.Get_PlayerData();
		int roleLv = playerData.getRoleLv(int.Parse(info.key));

		// A level of 0 is shown as 1.
		if (roleLv == 0) {
			roleLv = 1;
		}

		this.roleLv.SetText(roleLv.ToString());

		if(!roleEffs.ContainsKey(info.key))
        {
            // Every prefab in effArray is placed under the role model's "Eff" child, but only the
            // first one is stored in roleEffs.
            for (int i=0;i<info.effArray.Length;i++)
            {
                GameObject eff = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/DLEffects/" + info.effArray[i]));
                    eff.name = "Eff_" + info.key + "_" + info.effArray[i];
			    eff.transform.parent = roleSwitch.GetRoleGameObject().transform.Find("Eff");
			    eff.transform.localPosition = Vector3.zero;
			    eff.transform.localRotation = new Quaternion(0f,180f,0f,0f);
			    eff.transform.localScale =new Vector3(1f,1f,1f);
			    eff.SetActive(true);
                if (!roleEffs.ContainsKey(info.key))
                {
			        roleEffs.Add(info.key, eff);
                }
            }
            // With an empty effArray, an empty GameObject is stored so the key still marks the
            // role as done.
            if (!roleEffs.ContainsKey(info.key))
            {
                roleEffs.Add(info.key, new GameObject());
            }
		}
	}
	
	private void ButtonClick(GameObject go){
		// 向左
		if(go == BtnLeft.gameObject){
			RoleShowCenter.Instance.SetRoleNext(-1);
		}
		// 向右
		else if(go == BtnRight.gameObject){
			RoleShowCenter.Instance.SetRoleNext(1);
		}
	}
}
