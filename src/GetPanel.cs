/*
 * Shows a reward popup. SetData turns an ItemConfig into ItemInfo entries and clones a hidden
 * template item for each, spaced 200 units apart around the centre. OnShow starts a two-second
 * countdown that Update runs down to hide the panel if close is not pressed. Pressing close hides
 * the panel and, during a game, resumes play and revives the player; OnHide destroys every clone
 * except the template.
 */
using Framework.AssetBundleManager;
using System;
using System.Collections.Generic;
using UGUI;
using UnityEngine;
using UnityEngine.UI;

public class GetPanel : AbstractPanel {
    private UIButton btnClose;
    private Transform mPanel;
    private GameObject mItem;
    private Vector3 itemPosition;
    /// <summary>
    /// -100 means no countdown is running, and any higher value is seconds left. For example, 2
    /// falls to about -0.01 after two seconds, which triggers Hide and resets it to -100.
    /// </summary>
    private float countDown = -100;


    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (countDown > 0) {
            countDown -= Time.deltaTime;
        } else if (countDown <= 0 && countDown > -100) {
            Hide();
            countDown = -100;
        }
    }

    protected override void OnInit() {
        base.OnInit();
        btnClose = GetComponent<UIButton>("BtnClose");
        btnClose.OnBindEventDown(ButtonClick);
        mPanel = transform.Find("Panel");
        mItem = mPanel.Find("Item").gameObject;
        mItem.SetActive(false);
        // The rename lets OnHide tell the template from the clones, which are named "Item".
        mItem.name = "ItemMuBan(DontDelete)";
        // The template's local position supplies y and z for every clone.
        itemPosition = mItem.transform.localPosition;
    }

    /// <summary>
    /// Only starts the countdown; SetData runs the base show step instead.
    /// </summary>
    protected override void OnShow() {
        //弹出窗如果2秒未点击则自动关闭，并按未点击情况处理
        countDown = 2;
    }

    /**
     * 组织数据
     */
    private List<ItemInfo> ConfigToList(ItemConfig itemConfig) {
        List<ItemInfo> list = new List<ItemInfo>();
        // Each element becomes an ItemInfo labelled with its type name. 角色 and 加倍 carry an empty
        // count, and types not listed are skipped.
        for (int i = 0; i < itemConfig.商品种类.Count; i++) {
            ItemConfig.Element item = itemConfig.商品种类[i];
            if (item.类型 == ItemConfig.Item.金币) {
                list.Add(new ItemInfo("金币", item.数量, item.imageName, item.sprite));
            } else if (item.类型 == ItemConfig.Item.钻石) {
                list.Add(new ItemInfo("钻石", item.数量, item.imageName, item.sprite));
            } else if (item.类型 == ItemConfig.Item.体力) {
                list.Add(new ItemInfo("体力", item.数量, item.imageName, item.sprite));
            } else if (item.类型 == ItemConfig.Item.水果) {
                list.Add(new ItemInfo("水果", item.数量, item.imageName, item.sprite));
            } else if (item.类型 == ItemConfig.Item.复活) {
                list.Add(new ItemInfo("复活", item.数量, item.imageName, item.sprite));
            } else if (item.类型 == ItemConfig.Item.角色) {
                list.Add(new ItemInfo("角色", string.Empty, item.imageName, item.sprite));
            } else if (item.类型 == ItemConfig.Item.加倍) {
                list.Add(new ItemInfo("加倍", string.Empty, item.imageName, item.sprite));
            }
        }
        return list;
    }

    public override void SetData(object data = null) {
        // Null data leaves the panel untouched. Otherwise the base show step runs here, because
        // the OnShow override does not call it, and data must be an ItemConfig or the cast throws.
        if (data == null) return;
        base.OnShow();
        base.SetData(data);

        List<ItemInfo> list = ConfigToList((ItemConfig)data);
        for (int i = 0; i < list.Count; i++) {
            AddItem(list.Count, i, list[i]);
        }
    }

    public void AddItem(int count, int index, ItemInfo itemInfo) {
        GameObject itemClone = Instantiate(mItem);
        itemClone.transform.SetParent(mPanel, false);
        itemClone.SetActive(true);
        // Items are centred on x = 0 with offset 200 × (index − (count − 1) / 2), so three items
        // land at -200, 0 and 200, and two at -100 and 100.
        itemClone.transform.localPosition = new Vector3(200 * (index - (count - 1) / 2f), itemPosition.y, itemPosition.z);
        itemClone.name = "Item";
        // The Resources sprite named by imageName is applied first, and a non-null sprite in the
        // entry overrides it.
        if (!string.IsNullOrEmpty(itemInfo.imageName)) {
            Sprite icon = Resources.Load(itemInfo.imageName, typeof(Sprite)) as Sprite;
            itemClone.transform.Find("Image").gameObject.GetComponent<Image>().sprite = icon;
        }
        if (itemInfo.sprite != null) {
            itemClone.transform.Find("Image").gameObject.GetComponent<Image>().sprite = itemInfo.sprite;
        }
        // The count is shown after a plus sign, so an empty count shows only "+".
        itemClone.transform.Find("Num").gameObject.GetComponent<Text>().text = "+" + itemInfo.num;
    }

    protected override void OnHide() {
        base.OnHide();
        Singleton<UIManager>.Instance.HidePanel("GiftPanel");

        // Every child except the renamed template is destroyed. Unity defers Destroy to the end of
        // the frame, so the child count does not shrink during the loop.
        for (int i = 0; i < mPanel.transform.GetChildCount(); i++) {
            GameObject child = mPanel.transform.GetChild(i).gameObject;
            if (!"ItemMuBan(DontDelete)".Equals(child.name)) {
                Destroy(child);
            }
        }
    }

    private void ButtonClick(GameObject go) {
        if (go == btnClose.gameObject) {
            Hide();
            // Only inside a game does it play the reborn sound, resume time, show touch input,
            // revive the player and call a static Java method through Android.
            if (SingletonNoMono<GameSceneManager>.Instance.IsGame()) {
                AudioManager.Instance.PlayAudio(AudioNameDef.REBORN, false, true, AudioType.Sound);
                SingletonNoMono<GameSceneManager>.Instance.TimeResume();
                SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(true);
                SingletonNoMono<RoleService>.Instance.GetPlayer().Reborn();
                AndroidJavaClass payment = new AndroidJavaClass("com.Funny.PaymentCtl");
                payment.CallStatic("RebornCallBack", "RebornCallBack");
            }
        }
    }

    /// <summary>
    /// typeName holds the item type label passed in by ConfigToList.
    /// </summary>
    public class ItemInfo {
        public string imageName;
        public string typeName;
        public Sprite sprite;
        public string num;

        public ItemInfo(string tTypeName, string tNum, string tImageName, Sprite tSprite) {
            typeName = tTypeName;
            imageName = tImageName;
            num = tNum;
            sprite = tSprite;
        }
    }
}
