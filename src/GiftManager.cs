using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Picks the gift offer that fits a moment of the game and opens it in GiftPanel. Offers are the
/// children of GiftPanel's "Panel", by name, with their ItemConfig; an offer whose ItemConfig
/// says it can no longer show (hero owned, double drops on, one-time offer taken) is skipped.
/// Which offer fits, first match wins:
///   主界面 with a hero index: the offer that grants that hero, else "加比纳" (the shown hero for
///   diamonds); 主界面 otherwise (tutorial start): "新手礼包", else the offer for the Arg item.
///   胜利界面 with an Arg (2 gold after the first stage, 3 energy later): the offer for that item;
///   without one (the tutorial's first win): "新手礼包".
///   战斗界面 (arg = stage id): an offer of revive pills, else of double drops.
///   货物 with an Arg (the currency that is short): the offer for that item.
/// </summary>
public class GiftManager : SingletonMono<GiftManager>
{
    public class PopGiftEvent
    {
        public enum Event
        {
            主界面,
            胜利界面,
            战斗界面,
            货物
        }

        /// <summary>
        /// Item codes for ShowGift's arg.
        /// </summary>
        public class Arg
        {
            public const int DIAMOND = 1;
            public const int GOLD = 2;
            public const int ENERY = 3;
            public const int FRUIT = 4;
        }
    }

    private const string NEW_HAND_GIFT = "新手礼包";
    private const string ROLE_DIAMOND_GIFT = "加比纳";

    /// <summary>
    /// Opens GiftPanel with the offer that fits; returns whether one was shown (or is on screen
    /// already).
    /// </summary>
    public bool ShowGift(PopGiftEvent.Event evt, int roleIdx = -1, int arg = -1)
    {
        List<GameObject> offers = GetOffers();
        GameObject offer = null;
        switch (evt)
        {
            case PopGiftEvent.Event.主界面:
                if (roleIdx >= 0)
                {
                    offer = FindByRole(offers, roleIdx);
                    if (offer == null)
                    {
                        offer = FindByName(offers, ROLE_DIAMOND_GIFT);
                    }
                }
                else
                {
                    offer = FindByName(offers, NEW_HAND_GIFT);
                    if (offer == null)
                    {
                        offer = FindByItem(offers, ArgToItem(arg));
                    }
                }
                break;
            case PopGiftEvent.Event.胜利界面:
                offer = arg < 0 ? FindByName(offers, NEW_HAND_GIFT) : FindByItem(offers, ArgToItem(arg));
                break;
            case PopGiftEvent.Event.战斗界面:
                offer = FindByItem(offers, ItemConfig.Item.复活);
                if (offer == null)
                {
                    offer = FindByItem(offers, ItemConfig.Item.加倍);
                }
                break;
            case PopGiftEvent.Event.货物:
                offer = FindByItem(offers, ArgToItem(arg));
                break;
        }

        if (offer == null)
        {
            Debug.Log("没有可弹出的礼包:" + evt + " " + roleIdx + " " + arg);
            return false;
        }
        // GiftPanel switches on only the offer at the head of its queue: that one is on screen.
        if (offer.activeSelf && Singleton<UIManager>.Instance.IsShow(NameDef.GiftPanel))
        {
            return true;
        }
        Singleton<UIManager>.Instance.ShowPanel(NameDef.GiftPanel, offer.name);
        return true;
    }

    /// <summary>
    /// The offers under GiftPanel's "Panel" (the panel is loaded if it is not yet).
    /// </summary>
    private List<GameObject> GetOffers()
    {
        UIManager uiManager = Singleton<UIManager>.Instance;
        AbstractPanel giftPanel = uiManager.GetPanel(NameDef.GiftPanel);
        if (giftPanel == null)
        {
            giftPanel = uiManager.LoadPanel(NameDef.GiftPanel);
        }
        List<GameObject> offers = new List<GameObject>();
        Transform panel = giftPanel.transform.Find("Panel");
        if (panel == null)
        {
            return offers;
        }
        for (int i = 0; i < panel.childCount; i++)
        {
            offers.Add(panel.GetChild(i).gameObject);
        }
        return offers;
    }

    private static bool CanShow(GameObject offer)
    {
        ItemConfig itemConfig = offer.GetComponent<ItemConfig>();
        return itemConfig == null || itemConfig.CanThisItemShow();
    }

    private static GameObject FindByName(List<GameObject> offers, string name)
    {
        foreach (GameObject offer in offers)
        {
            if (offer.name == name && CanShow(offer))
            {
                return offer;
            }
        }
        return null;
    }

    /// <summary>
    /// The first offer whose ItemConfig grants the item.
    /// </summary>
    private static GameObject FindByItem(List<GameObject> offers, ItemConfig.Item? item)
    {
        if (item == null)
        {
            return null;
        }
        foreach (GameObject offer in offers)
        {
            ItemConfig itemConfig = offer.GetComponent<ItemConfig>();
            if (itemConfig == null || !itemConfig.CanThisItemShow())
            {
                continue;
            }
            foreach (ItemConfig.Element e in itemConfig.商品种类)
            {
                if (e.类型 == item.Value)
                {
                    return offer;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The first offer whose ItemConfig grants the hero at roleIdx (an index into pRoleLv).
    /// </summary>
    private static GameObject FindByRole(List<GameObject> offers, int roleIdx)
    {
        foreach (GameObject offer in offers)
        {
            ItemConfig itemConfig = offer.GetComponent<ItemConfig>();
            if (itemConfig == null || !itemConfig.CanThisItemShow())
            {
                continue;
            }
            foreach (ItemConfig.Element e in itemConfig.商品种类)
            {
                int id;
                if (e.类型 == ItemConfig.Item.角色 && int.TryParse(e.数量, out id) && id == roleIdx)
                {
                    return offer;
                }
            }
        }
        return null;
    }

    private static ItemConfig.Item? ArgToItem(int arg)
    {
        switch (arg)
        {
            case PopGiftEvent.Arg.DIAMOND:
                return ItemConfig.Item.钻石;
            case PopGiftEvent.Arg.GOLD:
                return ItemConfig.Item.金币;
            case PopGiftEvent.Arg.ENERY:
                return ItemConfig.Item.体力;
            case PopGiftEvent.Arg.FRUIT:
                return ItemConfig.Item.水果;
        }
        return null;
    }
}
