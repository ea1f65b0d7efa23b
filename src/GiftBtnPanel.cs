/*
 * A panel of gift buttons. Every child of "Btns" starts hidden and, when clicked, opens the gift
 * panel with the button's name. SetData hides the set shown before, then picks one of three
 * inspector-filled lists by the screen name passed in and shows it.
 */
using UnityEngine;
using BaseLib;
using System.Collections.Generic;

public class GiftBtnPanel : AbstractPanel {


    public List<GameObject> 主界面的礼包按钮 = new List<GameObject>();
    public List<GameObject> 选关界面的礼包按钮 = new List<GameObject>();
    public List<GameObject> 挑战界面的礼包按钮 = new List<GameObject>();

    List<GameObject> BtnAtShow = new List<GameObject>();
    protected override void OnInit()
    {
        base.OnInit();
        UIBase btnsRoot = GetComponent<UIBase>("Btns");
        for (int i = 0; i < btnsRoot.transform.childCount; i++)
        {
            UIButton btn=GetComponent<UIButton>("Btns/" + btnsRoot.transform.GetChild(i).gameObject.name);
            btn.gameObject.SetActive(false);
            btn.OnBindEventClick(ButtonClick);
        }
    }

    public override void SetData(object data = null)
    {
        base.SetData(data);
        // The old set is hidden first so that switching screens never leaves its buttons visible;
        // null data leaves every button hidden.
        for (int i = 0; i < BtnAtShow.Count; i++)
        {
            BtnAtShow[i].SetActive(false);
        }

        if (data == null)
        {
            return;
        }

        // A name matching none of the three keeps the previous list, which is then shown again.
        if ((string)data == NameDef.MainPanel)
        {
            BtnAtShow = 主界面的礼包按钮;

        }
        if ((string)data == NameDef.PassSelectPanel)
        {
            BtnAtShow = 选关界面的礼包按钮;
        }
        if ((string)data == NameDef.ChallengePanel)
        {
            BtnAtShow = 挑战界面的礼包按钮;
        }
        for (int i = 0; i < BtnAtShow.Count; i++)
        {
            BtnAtShow[i].SetActive(true);
        }
    }



    void ButtonClick(GameObject go)
    {
        // The clicked button's object name is passed to GiftPanel as its data.
        UIManager.Instance.ShowPanel(NameDef.GiftPanel, go.name);
    }
}
