/*
 * Holds the Resources paths of the data tables and starts each table's static loader. It also
 * offers helpers that split a delimited string into a list of strings or numbers. The number
 * helpers share one pattern: an empty input gives an empty list, and a bad token becomes 0, so
 * list positions stay aligned with the source.
 */
using cn.sharesdk.unity3d;
using System.Collections.Generic;


public class DataReader {

    /// <summary>
    /// Paths are relative to a Resources folder; SkillData.Init, for one, passes its path straight
    /// to ConfigLoadJson.LoadJson.
    /// </summary>
    public const string ROLE_DATA_PATH = "DataBase/RoleData";
    public const string SKILL_DATA_PATH = "DataBase/SkillData";
    public const string MONSTER_DATA_PATH = "DataBase/MonsterData";
    public const string MONSTER_SKILL_DATA_PATH = "DataBase/MonsterSkillData";
    public const string LEVEL_DATA_PATH = "DataBase/LevelData";
    public const string LEVEL_TASK_DATA_PATH = "DataBase/LevelTaskData";
    public const string GLOBAL_DATA_PATH = "DataBase/GlobalData";
    public const string PROP_DATA_PATH = "DataBase/PropData";



    /// <summary>
    /// Calls each table loader once, in this order; SkillData's dictionary, for one, stays empty
    /// until this runs.
    /// </summary>
    public static void LoadAllDataBase()
    {
        RoleData.Init(ROLE_DATA_PATH);
        SkillData.Init(SKILL_DATA_PATH);
        MonsterData.Init(MONSTER_DATA_PATH);
        MonsterSkillData.Init(MONSTER_SKILL_DATA_PATH);
        LevelData.Init(LEVEL_DATA_PATH);
        LevelTaskData.Init(LEVEL_TASK_DATA_PATH);
        GlobalData.Init(GLOBAL_DATA_PATH);
        PropData.Init(PROP_DATA_PATH);
    }

    /// <summary>
    /// The empty check matters because Split on an empty string returns one empty token, which
    /// would otherwise become a list holding one empty string. A null input throws on Length.
    /// </summary>
    public static List<string> SplitStringToStringList(string strSrc, char separator)
    {
        List<string> list = new List<string>();
        if (strSrc.Length == 0)
        {
            return list;
        }
        string[] arrStr = strSrc.Split(separator);
        for (int i = 0; i < arrStr.Length; i++)
        {
            list.Add(arrStr[i]);
        }
        return list;
    }

    public static List<int> SplitStringToIntList(string strSrc, char separator)
    {
        List<int> listInt = new List<int>();
        if (strSrc.Length == 0)
        {
            return listInt;
        }
        string[] arrStr = strSrc.Split(separator);
        int itemInt = 0;
        for (int i = 0; i < arrStr.Length; i++)
        {
            // TryParse writes 0 to itemInt when it fails, so "1|x|3" split on '|' gives [1, 0, 3]
            // rather than repeating the previous value.
            int.TryParse(arrStr[i], out itemInt);
            listInt.Add(itemInt);
        }
        return listInt;

    }

    public static List<byte> SplitStringToByteList(string strSrc, char separator)
    {
        List<byte> listByte = new List<byte>();
        if (strSrc.Length == 0)
        {
            return listByte;
        }
        string[] arrStr = strSrc.Split(separator);
        byte itemByte = 0;
        for (int i = 0; i < arrStr.Length; i++)
        {
            // Tokens above 255, negative or non-numeric all fail TryParse and add 0.
            byte.TryParse(arrStr[i], out itemByte);
            listByte.Add(itemByte);
        }
        return listByte;
    }

    public static List<short> SplitStringToShortList(string strSrc, char separator)
    {
        List<short> listShort = new List<short>();
        if (strSrc.Length == 0)
        {
            return listShort;
        }
        string[] arrStr = strSrc.Split(separator);
        short itemShort = 0;
        for (int i = 0; i < arrStr.Length; i++)
        {
            // Values outside -32768 to 32767 fail to parse and add 0.
            short.TryParse(arrStr[i], out itemShort);
            listShort.Add(itemShort);
        }
        return listShort;
    }

    public static List<float> SplitStringToFloatList(string strSrc, char separator)
    {
        List<float> listFloat = new List<float>();
        if (strSrc.Length == 0)
        {
            return listFloat;
        }
        string[] arrStr = strSrc.Split(separator);
        float itemFloat = 0;
        for (int i = 0; i < arrStr.Length; i++)
        {
            // Parsing follows the current culture's number format; a token that fails adds 0.
            float.TryParse(arrStr[i], out itemFloat);
            listFloat.Add(itemFloat);
        }
        return listFloat;
    }
}
