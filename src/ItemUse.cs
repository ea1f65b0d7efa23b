/*
 * A cost list of gold, diamonds, energy and fruit that DoUse checks against player data and then
 * deducts. If anything falls short, nothing is deducted. Instead, a TipPanel shows one line per
 * missing resource and an offer that opens the GiftManager gift for the last missing resource in
 * list order. Otherwise every cost is subtracted from one copy of the player data, which is stored
 * once, and true is returned.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ItemUse : MonoBehaviour {

    

    public enum Item
    {
        金币,
        钻石,
        体力,
        水果,
    }
    public List<ItemUse.Element> 消耗种类 = new List<Element>();

    [System.Serializable]
    public class Element
    {
        public Item 类型;
        public int 数量;
    }

    public bool DoUse()
    {
        bool isEnoughItem = true;
        string str="";
        PlayerData data = DataCenter.Instance.Get_PlayerData();
        TipPanel.GiftDelegate action=null;
        // An item there is enough of adds no line to the tip and no offer.
        foreach (ItemUse.Element e in 消耗种类)
        {
            switch (e.类型)
            {
                case Item.金币:
                    if (data.pGold >= e.数量) break;
                    // This is reached only when the resource is short, so the flag becomes false.
                    // Example: 50 gold against a cost of 80.
                    isEnoughItem = isEnoughItem && data.pGold >= e.数量;
                    str += "\n金币数量不足";
                    // Each shortage replaces action, so when both gold and fruit are short, the
                    // fruit gift is offered.
                    action = () =>
                    {
                        SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.货物, -1, GiftManager.PopGiftEvent.Arg.GOLD);
                    };
                    break;
                case Item.钻石:
                    if (data.pDiamond >= e.数量) break;
                    isEnoughItem = isEnoughItem && data.pDiamond >= e.数量;
                    str += "\n钻石数量不足";
                    action = () =>
                    {
                        SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.货物, -1, GiftManager.PopGiftEvent.Arg.DIAMOND);
                    };
                    break;
                case Item.体力:
                    if (data.pEnergy >= e.数量) break;
                    isEnoughItem = isEnoughItem && data.pEnergy >= e.数量;
                    str += "\n体力数量不足";
                    action = () =>
                    {
                        SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.货物, -1, GiftManager.PopGiftEvent.Arg.ENERY);
                    };
                    break;
                case Item.水果:
                    if (data.pFruit >= e.数量) break;
                    isEnoughItem = isEnoughItem && data.pFruit >= e.数量;

                    str += "\n水果数量不足";
                    action = () =>
                    {
                        SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.货物, -1, GiftManager.PopGiftEvent.Arg.FRUIT);
                    };
                    break;
            }
        }
        UnityEngine.Debug.Log("资源是否足够=" + isEnoughItem);
        if (isEnoughItem == false)
        {
            // Returns false here, with player data untouched.
            TipPanel t0 = (TipPanel)UIManager.Instance.ShowPanel(NameDef.TipPanel, null);
            t0.SetContent(string.Empty, str, action);
            return isEnoughItem;
        }
    

        // Each element was checked alone, so duplicates of one type each pass. Example: two gold
        // costs of 60 with 100 gold both pass and leave -20.
        foreach (ItemUse.Element e in 消耗种类)
        {
            switch (e.类型)
            {
                case Item.金币:
                    data.pGold -= e.数量;
                    break;
                case Item.钻石:
                    data.pDiamond -= e.数量;
                    break;
                case Item.体力:
                    data.pEnergy -= e.数量;
                    break;
                case Item.水果:
                    data.pFruit -= e.数量;
                    break;
            }
        }
        // A single store covers all deductions.
        DataCenter.Instance.Set_PlayerData(data);
        return isEnoughItem;
    }

  
}
