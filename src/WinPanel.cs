/*
 * Builds the level-complete screen. CompFruitNum and CompGoldNum count a Text up from 0 to the
 * level's fruit or coin total over 100 frames whenever enabled; StarComp shows up to three star
 * objects from a count shared by all its instances; TaskComp toggles a finished or unfinished
 * marker. WinPanel.OnShow plays the win music, hides the touch control, awards one star plus one
 * each for Timer.mTimePass at most 120 and for ending with at least 60% health, credits coins and
 * fruit, records the result, unlocks the next level and may show a gift. Buttons resume time and
 * load "Main" or "Game2".
 */
using UnityEngine;

using UnityEngine.UI;

public class CompFruitNum : MonoBehaviour
{
    /// <summary>
    /// Starting value is replaced by the level's pGetFruits in OnEnable.
    /// </summary>
    private int FruitNum = 300;
    private int FruitNumShow = 0;
    /// <summary>
    /// Kept as float so the division in Update is not integer division, which would stay 0 until
    /// the last step.
    /// </summary>
    private float numAddTimes = 0;
    private float numAddTimesCount = 100;


    Text numText;

    void OnEnable()
    {
        numText = GetComponent<Text>();
        FruitNumShow = 0;
        numAddTimes = 0;
        FruitNum = DataCenter.Instance.Get_LevelData().pGetFruits;
        numText.text = "0";
    }

    void Update()
    {
        if (FruitNumShow < FruitNum)
        {
            numAddTimes++;
            // Example with FruitNum 300: frame 1 shows 3, frame 50 shows 150, frame 100 shows 300
            // and the condition stops further updates. A total of 0 or less leaves the text at
            // "0".
            FruitNumShow = (int)(FruitNum * (numAddTimes / numAddTimesCount));
            numText.text = FruitNumShow.ToString();
        }
    }
}
public class CompGoldNum : MonoBehaviour
{
    private int GoldNum = 2000;
    private int GoldNumShow = 0;
    private float numAddTimes = 0;
    private float numAddTimesCount = 100;


    Text numText;

    void OnEnable()
    {
        numText = GetComponent<Text>();
        GoldNumShow = 0;
        numAddTimes = 0;
        GoldNum = DataCenter.Instance.Get_LevelData().pGetCoins;
        numText.text = "0";
    }

    void Update()
    {
        // Same count-up as CompFruitNum, driven by the level's pGetCoins.
        if (GoldNumShow < GoldNum)
        {
            numAddTimes++;
            GoldNumShow = (int)(GoldNum * (numAddTimes / numAddTimesCount));
            numText.text = GoldNumShow.ToString();
        }
    }
}

public class StarComp : MonoBehaviour
{
    /// <summary>
    /// Static, so every StarComp shares one count; SetStarNum on one changes what any other shows
    /// on its next UpdateStar.
    /// </summary>
    static int starNum = 0;
    public GameObject star1,star2,star3;

	/// <summary>
	/// Draws whatever count is current when the component first starts.
	/// </summary>
	void Start () {
        UpdateStar();
    }

    void OnEnable()
    {

    }

    public void SetStarNum(int num)
    {
        starNum = num;
        UpdateStar();
    }

    public void AddOneStar()
    {
        starNum++;
        UpdateStar();
    }

    void UpdateStar()
    {
        // Each redraw also resumes game time through GameSceneManager.
        SingletonNoMono<GameSceneManager>.Instance.TimeResume();
        // Star n shows once the count reaches n; counts above 3 show all three, 0 or less shows
        // none.
        star1.SetActive(starNum >= 1);
        star2.SetActive(starNum >= 2);
        star3.SetActive(starNum >= 3);
	}
}
public class TaskComp : MonoBehaviour
{
    public GameObject finishUI;
    public GameObject unFinishUI;

    void OnEnable()
    {
        // Enabling hides both markers until SetFinish picks one.
        Init();
    }

    public void Init()
    {
        finishUI.SetActive(false);
        unFinishUI.SetActive(false);
    }

    public void SetFinish(bool isFinish)
    {
        finishUI.SetActive(isFinish);
        unFinishUI.SetActive(!isFinish);
    }
}

public class WinPanel : AbstractPanel {
    UIButton BtnClose;
    UIButton BtnNext;
    UIButton BtnAgain;

    RectTransform lightTrans;

    protected override void OnInit()
    {
        base.OnInit();

        BtnClose = GetComponent<UIButton>("BtnClose");
        BtnClose.OnBindEventClick(ButtonClick);
        BtnNext = GetComponent<UIButton>("BtnNext");
        BtnNext.OnBindEventClick(ButtonClick);
        BtnAgain = GetComponent<UIButton>("BtnAgain");
        BtnAgain.OnBindEventClick(ButtonClick);
        // Needs a child named "StarComp" carrying a StarComp; OnShow uses it, so OnInit must have
        // run first.
        starGo = transform.Find("StarComp").gameObject;
        starComp = starGo.GetComponent<StarComp>();
    }

    // 星级相关
    GameObject starGo;
    StarComp starComp;

    Text coinText;
    Text fruitText;

    protected override void OnShow()
    {
        base.OnShow();

        AudioManager.Instance.StopBackground();
        AudioManager.Instance.PlayAudio(AudioNameDef.WINUI, false, true, AudioType.BgMusic);

        SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(false);
        DynamicLevelData dData = DataCenter.Instance.Get_LevelData();
        // clsNum holds bit flags: 0x1 is always set, 0x2 marks the time condition, 0x4 the health
        // condition, and star counts the set bits. Example: fast but low health gives clsNum 0x3
        // and star 2.
        int clsNum = 1;
        int star = 1;
        // 星级相关 ---
        starComp.SetStarNum(0);
        starComp.AddOneStar();
        transform.Find("Task1").GetComponent<TaskComp>().SetFinish(true);
        if (Timer.mTimePass <=2*60)
        {
            star += 1;

            clsNum |=0x2;
            starComp.AddOneStar();
            transform.Find("Task2").GetComponent<TaskComp>().SetFinish(true);
        }
        else
        {
            transform.Find("Task2").GetComponent<TaskComp>().SetFinish(false);
        }
        // pMaxHp > 0 guards the division and the float cast avoids integer division; pHp 60 of 100
        // gives 0.6 and passes, 59 fails.
        if (dData != null && dData.pMaxHp>0 && (float)dData.pHp / dData.pMaxHp >= 0.6f)
        {
            star += 1;
            clsNum |= 0x4;
            starComp.AddOneStar();
            transform.Find("Task3").GetComponent<TaskComp>().SetFinish(true);
        }
        else
        {
            transform.Find("Task3").GetComponent<TaskComp>().SetFinish(false);
        }
        DynamicLevelData nData = DataCenter.Instance.Get_LevelData();

        PlayerData MyData = DataCenter.Instance.Get_PlayerData();
        // Coins and fruit earned in the level are added to the player's totals, saved below with
        // Set_PlayerData.
        MyData.pGold += nData.pGetCoins;
        MyData.pFruit += nData.pGetFruits;
        DataCenter.Instance.Get_PlayerData().OpenSelectLevel(MyData.pLevelModelId, MyData.pLevelId, star, clsNum);
        // 统计关卡通关量
        AndroidCaller.Instance.FinishLevel((DataCenter.Instance.Get_PlayerData().pLevelConfigId % 20).ToString());
        // Below 19 the pre-increment moves pLevelId to the next level and opens it with 0 stars
        // and no flags; at 19 or above pLevelId stays.
        if (MyData.pLevelId < 19)
        {
            DataCenter.Instance.Get_PlayerData().OpenSelectLevel(MyData.pLevelModelId, ++MyData.pLevelId, 0, 0);
        }
        
        DataCenter.Instance.Set_PlayerData(MyData);
        // These checks see pLevelId after the advance, so finishing level 1 makes it 2 and shows
        // the gold gift, and reaching 3 or more shows the energy gift.
        if (MyData.pLevelId == 2)
        {
            SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.胜利界面, -1, GiftManager.PopGiftEvent.Arg.GOLD);
        }
        if (MyData.pLevelId >= 3)
        {
            SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.胜利界面, -1, GiftManager.PopGiftEvent.Arg.ENERY);
        }
    }

    protected override void OnHide()
    {
        base.OnHide();

        // Restores the touch control hidden in OnShow.
        SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(true);
    }

    void FixedUpdate()
    {
    }

    void ButtonClick(GameObject go)
    {
        // Every button first resumes time, then hides the panel; Close and Next both load "Main",
        // Again loads "Game2".
        SingletonNoMono<GameSceneManager>.Instance.TimeResume();

        if (go == BtnClose.gameObject)
        {
            Hide();
            SingletonNoMono<GameSceneManager>.Instance.LoadNextScene("Main");
        }
        else if (go == BtnNext.gameObject)        //暂不提供下一关功能
        {
            Hide();
            SingletonNoMono<GameSceneManager>.Instance.LoadNextScene("Main");
        }
        else if (go == BtnAgain.gameObject)
        {
            Hide();
            SingletonNoMono<GameSceneManager>.Instance.LoadNextScene("Game2");
        }
    }

}
