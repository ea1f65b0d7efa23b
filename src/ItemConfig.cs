/*
 * Configures a shop offer as a list of goods, each with a type and a count kept as a string, plus
 * an optional one-time tag. CanThisItemShow decides from player data whether the offer may still
 * be shown. SaveItem grants each good, records the one-time tag, shows GetPanel with this config
 * and logs what was given. For a role good, the count field holds the role id rather than an
 * amount.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ItemConfig : MonoBehaviour {


    public enum Item
    {
        金币,
        钻石,
        体力,
        水果,
        复活,
        角色,
        加倍
    }


    [HeaderAttribute("如果只能购买一次的商品，就在下方填写唯一标识，不填刚为无限次数")]
    public string 单次商品_不填为可重复;
    public List<ItemConfig.Element> 商品种类 = new List<Element>();

    [System.Serializable]
    public class Element
    {
        public Item 类型;
        public Sprite sprite;
        public string imageName;
        /// <summary>
        /// This field is parsed with int.Parse at each use, so a non-numeric value throws when the
        /// offer is checked or granted.
        /// </summary>
        public string 数量="0";
    }


    /// <summary>
    /// canShow is reassigned for each element rather than combined, so the last check wins. The
    /// exception is an unowned role, which breaks out and returns true at once. An empty list
    /// returns true. Example: a role at level 101 gives false, then an unused one-time tag sets
    /// true.
    /// </summary>
    public bool CanThisItemShow()
    {
        bool canShow= true;

        for(  int i=0 ; i< 商品种类.Count ; i++ )
        {
            ItemConfig.Element e = 商品种类[i];
            if (e.类型 == ItemConfig.Item.角色)
            {
                // Example: a level of 0 or 200 gives true, while 101 gives false.
                canShow = DataCenter.Instance.Get_PlayerData().pRoleLv[int.Parse(e.数量)] % 100 <= 0;
                if (canShow)
                {
                    break;
                }
            }

            if (e.类型 == ItemConfig.Item.加倍)
            {
                canShow = !DataCenter.Instance.Get_PlayerData().pDropDouble;

            }
            if (单次商品_不填为可重复 != null && !string.Empty.Equals(单次商品_不填为可重复))
            {
                canShow = !DataCenter.Instance.Get_PlayerData().pGiftOnce.Contains(单次商品_不填为可重复);
            }

        }
        return canShow;
    }
    /// <summary>
    /// Adds the tag to pGiftOnce, which makes CanThisItemShow hide the offer afterwards; with no
    /// tag, nothing is saved.
    /// </summary>
    void OnceGiftTagSave()
    {
        if (单次商品_不填为可重复 != null&& !string.Empty.Equals(单次商品_不填为可重复))
        {
            PlayerData data = DataCenter.Instance.Get_PlayerData();
            data.pGiftOnce.Add(单次商品_不填为可重复);
            DataCenter.Instance.Set_PlayerData(data);
        }
    }

    public void SaveItem()
    {
        OnceGiftTagSave();
        // Each good reads, changes and stores player data on its own, so later goods see the
        // earlier grants.
        for (int i = 0; i < 商品种类.Count; i++)
        {
            ItemConfig.Element e = 商品种类[i];
            switch (e.类型)
            {
                case Item.金币:
                    PlayerData data1 = DataCenter.Instance.Get_PlayerData();
                    data1.pGold += int.Parse(e.数量);
                    DataCenter.Instance.Set_PlayerData(data1);
                    break;
                case Item.钻石:
                    PlayerData data2 = DataCenter.Instance.Get_PlayerData();
                    data2.pDiamond += int.Parse(e.数量);
                    DataCenter.Instance.Set_PlayerData(data2);
                    break;
                case Item.体力:
                    PlayerData data3 = DataCenter.Instance.Get_PlayerData();
                    data3.pEnergy += int.Parse(e.数量);
                    DataCenter.Instance.Set_PlayerData(data3);
                    break;
                case Item.水果:
                    PlayerData data4 = DataCenter.Instance.Get_PlayerData();
                    data4.pFruit += int.Parse(e.数量);
                    DataCenter.Instance.Set_PlayerData(data4);
                    break;
                case Item.复活:
                    PlayerData data5 = DataCenter.Instance.Get_PlayerData();
                    data5.pRebornPill += int.Parse(e.数量);
                    DataCenter.Instance.Set_PlayerData(data5);
                    break;

                case Item.角色:
                    // Here the count field is the role id passed to BuyRole.
                    BuyRole(int.Parse(e.数量));
                    break;
                case Item.加倍:
                    PlayerData data6 = DataCenter.Instance.Get_PlayerData();
                    data6.pDropDouble = true;
                    DataCenter.Instance.Set_PlayerData(data6);
                    break;
            }
        }
       
        // GetPanel receives this config as its data, presumably to list the goods.
        UIManager.Instance.ShowPanel("GetPanel", this);
        LogGetItem();
    }
    void BuyRole(int roleId)
    {
        PlayerData data = DataCenter.Instance.Get_PlayerData();
        // pRoleLv is indexed by role id; for example, level 0 becomes 1.
        int roleLv = data.pRoleLv[roleId];
        roleLv += 1;
        data.pRoleLv[roleId] = roleLv;
        DataCenter.Instance.Set_PlayerData(data);

        // The hero panels only redraw: their own BuyRole would raise the level a second time.
        if (UIManager.Instance.IsShow(NameDef.MainPanel) || UIManager.Instance.IsShow(NameDef.RoleInfoPanel))
        {
            RoleShowCenter.Instance.SetRoleNext(0);
        }


    }


    /// <summary>
    /// The log line lists each good as type:count, separated by spaces.
    /// </summary>
    void LogGetItem()
    {
        string debug = "获得物品:";
        for (int i = 0; i < 商品种类.Count; i++)
        {
            debug += " " + 商品种类[i].类型 + ":" + 商品种类[i].数量;
        }
        Debug.Log(debug);
    }

}
