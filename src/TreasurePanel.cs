/*
 * Shows the player's energy, gold, fruit and diamond counts and regenerates energy over time.
 * OnInit looks up the text and button children, fills the counts once, binds every button to
 * ButtonClick and subscribes ShowSystemData to "PlayerData_Evt" so later updates redraw the
 * counts. Each frame Update reads player data from DataCenter, adds energy every 15 minutes while
 * it is below 10 and shows the countdown. SetData swaps the gold button for the fruit button when
 * given "ChallengePanel", and clicks open ShopPanel on a matching tab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TreasurePanel : AbstractPanel {

    UIText TxtFood;
    UIText TxtEnergyTimeKeep;
    UIText TxtGold;
    UIText TxtFruit;
    UIText TxtDiamond;
    UIButton BtnFood;
    UIButton BtnGold;
    UIButton BtnFruit;
    UIButton BtnDiamond;

    /// <summary>
    /// Time for one energy point; Update adds it to the stored energyTime to get the next recovery
    /// moment.
    /// </summary>
    TimeSpan timeRevertEnergy = new TimeSpan(0, 15, 0);

    protected override void OnInit()
    {
        base.OnInit();
        TxtFood = GetComponent<UIText>("Food/Num");
        TxtEnergyTimeKeep = GetComponent<UIText>("Food/Time");
        TxtGold = GetComponent<UIText>("Gold/Num");
        TxtFruit = GetComponent<UIText>("Fruit/Num");
        TxtDiamond = GetComponent<UIText>("Diamond/Num");
        // Runs before the buttons are looked up, since it only touches the text fields assigned
        // above.
        ShowSystemData();
        BtnFood = GetComponent<UIButton>("Food");
        BtnFood.OnBindEventClick(ButtonClick);
        BtnGold = GetComponent<UIButton>("Gold");
        BtnGold.OnBindEventClick(ButtonClick);
        BtnFruit = GetComponent<UIButton>("Fruit");
        BtnFruit.OnBindEventClick(ButtonClick);
        BtnDiamond = GetComponent<UIButton>("Diamond");
        BtnDiamond.OnBindEventClick(ButtonClick);

        // MessageCenter.Run calls ShowSystemData with the PlayerData sent under this name,
        // redrawing the four counts.
        SingletonNoMono<MessageCenter>.Instance.AddListener<PlayerData>("PlayerData_Evt", ShowSystemData); 

    }

    private void OnEnable()
    {
       
    }

    private void Update()
    {
        PlayerData playerData = DataCenter.Instance.Get_PlayerData();
        DateTime nowtime = DateTime.Now;
        // Recovery runs only below 10 energy; at 10 or more the else branch keeps the stamp at the
        // current time, so the countdown starts from when energy drops.
        if(playerData.pEnergy < 10)
        {
            //记录回复时间
            if (playerData.energyTime==null || playerData.energyTime == String.Empty)
            {
                // An empty stamp starts the countdown from now and is saved at once.
                playerData.energyTime = nowtime.ToString();
                DataCenter.Instance.Set_PlayerData(playerData);
            }

            // The stamp round-trips through DateTime.ToString and Convert.ToDateTime, both using
            // the current culture.
            DateTime LastTime = Convert.ToDateTime(playerData.energyTime);
            DateTime RevertTime = LastTime + timeRevertEnergy;
            // Example: stamp 10:00 gives RevertTime 10:15; at 10:15:01 energy rises by one and the
            // stamp becomes 10:15, not now, so leftover time carries into the next point. One
            // point is added per frame, so a long absence is caught up over several frames.
            if(nowtime > RevertTime)
            {
                playerData.pEnergy +=1;
                playerData.energyTime = RevertTime.ToString();
                DataCenter.Instance.Set_PlayerData(playerData);
            }

            // Only the Minutes and Seconds parts are shown, e.g. 14 min 5 s left prints 14:05.
            TimeSpan Dur = RevertTime - nowtime;
            TxtEnergyTimeKeep.gameObject.SetActive(true);
            TxtEnergyTimeKeep.SetText(Dur.Minutes.ToString("00") + ":" + Dur.Seconds.ToString("00"));
            
        }
        else
        {
            // Rewrites and saves the stamp whenever its text differs from the current time's text,
            // keeping it current while energy is full.
            if(playerData.energyTime != nowtime.ToString())
            {
                playerData.energyTime = nowtime.ToString();
                DataCenter.Instance.Set_PlayerData(playerData);
            }
            TxtEnergyTimeKeep.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The null default lets OnInit call this without an argument; null falls back to DataCenter's
    /// player data.
    /// </summary>
    void ShowSystemData(PlayerData data = null)
    {
        if(data== null)
        {
            data = DataCenter.Instance.Get_PlayerData();
        }
        TxtFood.SetText(data.pEnergy.ToString());
        TxtGold.SetText(data.pGold.ToString());
        TxtFruit.SetText(data.pFruit.ToString());
        TxtDiamond.SetText(data.pDiamond.ToString());
    }

    public override void SetData(object data = null)
    {
        base.SetData(data);
        // Null or any other string shows the gold button; data that is not a string makes the cast
        // throw.
        bool IsChallege = data != null && (string)data == "ChallengePanel";
        BtnGold.gameObject.SetActive(!IsChallege);
        BtnFruit.gameObject.SetActive(IsChallege);
    }

    /// <summary>
    /// Food opens the Physic tab, gold and diamond both open Money, and fruit opens Gift.
    /// </summary>
    void ButtonClick(GameObject go)
    {
        if (go == BtnFood.gameObject)
        {
            ShopPanel panel = (ShopPanel)Singleton<UIManager>.Instance.ShowPanel("ShopPanel");
            panel.SetShopTypeToShow(ShopPanel.Type.Physic);
        }
        else if(go == BtnGold.gameObject)
        {
            ShopPanel panel = (ShopPanel)Singleton<UIManager>.Instance.ShowPanel("ShopPanel");
            panel.SetShopTypeToShow(ShopPanel.Type.Money);
        }
        else if (go == BtnDiamond.gameObject)
        {
            ShopPanel panel = (ShopPanel)Singleton<UIManager>.Instance.ShowPanel("ShopPanel");
            panel.SetShopTypeToShow(ShopPanel.Type.Money);
        }
        else if (go == BtnFruit.gameObject)
        {
            ShopPanel panel = (ShopPanel)Singleton<UIManager>.Instance.ShowPanel("ShopPanel");
            panel.SetShopTypeToShow(ShopPanel.Type.Gift);
        }

    }
}
