using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shop with one page per Type (children "Physic", "Money", "Gift"); the tab buttons under "Btn"
/// switch pages and only the chosen page is active.
/// </summary>
public class ShopPanel : AbstractPanel
{
    public enum Type
    {
        Physic,
        Money,
        Gift
    }

    private Dictionary<Type, GameObject> pages = new Dictionary<Type, GameObject>();
    private Dictionary<GameObject, Type> tabs = new Dictionary<GameObject, Type>();
    private UIButton btnClose;
    private Type curType = Type.Physic;

    protected override void OnInit()
    {
        base.OnInit();
        btnClose = GetComponent<UIButton>("BtnClose");
        btnClose.OnBindEventClick(ButtonClick);

        foreach (Type type in new Type[] { Type.Physic, Type.Money, Type.Gift })
        {
            pages[type] = transform.Find(type.ToString()).gameObject;
            UIButton tab = GetComponent<UIButton>("Btn/Btn" + type);
            tab.OnBindEventClick(ButtonClick);
            tabs[tab.gameObject] = type;
        }
        SetShopTypeToShow(curType);
    }

    /// <summary>
    /// Shows the page of the given type and hides the others. The page stays chosen for the next
    /// time the shop opens.
    /// </summary>
    public void SetShopTypeToShow(Type type)
    {
        curType = type;
        foreach (KeyValuePair<Type, GameObject> page in pages)
        {
            page.Value.SetActive(page.Key == type);
        }
    }

    private void ButtonClick(GameObject go)
    {
        if (go == btnClose.gameObject)
        {
            Hide();
        }
        else if (tabs.ContainsKey(go))
        {
            SetShopTypeToShow(tabs[go]);
        }
    }
}
