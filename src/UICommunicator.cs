/*
 * A persistent receiver kept as a single instance across scene loads; a later copy destroys itself
 * in Awake. CloseDialog and QuitGameUIPanel resume game time. ActivityGift validates a
 * "code:amount" string, then adds the amount to gold, diamonds, energy, fruit or reborn pills by
 * ComItem code. SetAddcharacters stores a string and its first five characters in
 * ActivityOnlineCtl.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UICommunicator : MonoBehaviour {
    public static UICommunicator instance = null;
    public enum ComItem
    {
        /// <summary>
        /// Codes are read from the first part of the gift string; for example, "20001:500" adds 500
        /// gold.
        /// </summary>
        Gold = 20001,
        Diamond = 20002,
        Energy = 20003,
        Fruit = 20004,
        RebornPill = 20005
    }
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// The string argument is ignored.
    /// </summary>
    public void CloseDialog(string str)
    {
        SingletonNoMono<GameSceneManager>.Instance.TimeResume();
    }
    public void QuitGameUIPanel(string str)
    {
        SingletonNoMono<GameSceneManager>.Instance.TimeResume();
    }
    /// <summary>
    /// 活动送礼包
    /// </summary>
    public void ActivityGift(string str)
    {
        // Rejects anything except two integer parts with a known code.
        if (!isGiftUseful(str))
        {
            return;
        }
        ActionPackageSendCoods(str);


    }
    /// <summary>
    /// This method does not validate its input, so other callers must pass a well-formed string. An
    /// unknown code changes nothing, but the player data is still stored.
    /// </summary>
    public void ActionPackageSendCoods(string str)
    {
        string[] resultStr = str.Split(new char[] { ':' });
        // The dictionary only ever holds the one parsed pair.
        Dictionary<int, int> resultGiftList = new Dictionary<int, int>();
        resultGiftList.Add(int.Parse(resultStr[0]), int.Parse(resultStr[1]));
        //使用
        PlayerData data = DataCenter.Instance.Get_PlayerData();
        foreach (KeyValuePair<int, int> kv in resultGiftList)
        {
            switch (kv.Key)
            {
                case (int)ComItem.Gold:
                    data.pGold += kv.Value;
                    break;
                case (int)ComItem.Diamond:
                    data.pDiamond += kv.Value;
                    break;
                case (int)ComItem.Energy:
                    data.pEnergy += kv.Value;
                    break;
                case (int)ComItem.Fruit:
                    data.pFruit += kv.Value;
                    break;
                case (int)ComItem.RebornPill:
                    data.pRebornPill += kv.Value;
                    break;

            }
        }
        DataCenter.Instance.Set_PlayerData(data);

    }
    /// <summary>
    /// Any int.Parse failure counts as non-numeric, including values beyond int range such as
    /// 3000000000.
    /// </summary>
    bool isNumeric(String s)
    {
        bool isNum;
        try
        {
            int.Parse(s);
            isNum = true;
        }
        catch
        {
            isNum = false;
        }
        return isNum;
    }

    bool isGiftUseful(string str)
    {
        string[] resultStr = str.Split(new char[] { ':' });
        // Example: "20002:abc" fails here, while "20009:5" passes here but is rejected by the
        // switch below.
        if (resultStr == null || resultStr.Length != 2 || !isNumeric(resultStr[0]) || !isNumeric(resultStr[1]))
        {
            //格式错误
            return false;
        }
        bool isUseful = true;
        switch (int.Parse(resultStr[0]))
        {
            case (int)ComItem.Gold:
                break;
            case (int)ComItem.Diamond:
                break;
            case (int)ComItem.Energy:
                break;
            case (int)ComItem.Fruit:
                break;
            case (int)ComItem.RebornPill:
                break;
            default:
                isUseful = false;
                break;
        }
        return isUseful;
    }
    /// <summary>
    /// Each character field is set only when the string is long enough, so "AB" sets First and
    /// Second and leaves the other three unchanged.
    /// </summary>
    public void SetAddcharacters(string str)
    {
        ActivityOnlineCtl.instance.AddChars = str;
        if (str.Length >= 5)
        {
            ActivityOnlineCtl.instance.AddCharsFifth = str.Substring(4, 1);
        }
        if (str.Length >= 4)
        {
            ActivityOnlineCtl.instance.AddCharsFourth = str.Substring(3, 1);
        }
        if (str.Length >= 3)
        {
            ActivityOnlineCtl.instance.AddCharsThird = str.Substring(2, 1);
        }
        if (str.Length >= 2)
        {
            ActivityOnlineCtl.instance.AddCharsSecond = str.Substring(1, 1);
        }
        if (str.Length >= 1)
        {
            ActivityOnlineCtl.instance.AddCharsFirst = str.Substring(0, 1);
        }
        // The values are logged at error level.
        Debug.LogError("AddCharsThird=" + ActivityOnlineCtl.instance.AddCharsThird + " AddCharsSecond=" + ActivityOnlineCtl.instance.AddCharsSecond + " AddCharsFifth=" + ActivityOnlineCtl.instance.AddCharsFifth);
    }
}
