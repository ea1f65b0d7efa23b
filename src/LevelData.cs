/*
 * Parses level config records into a static dictionary keyed by level id; Init fills it and
 * SetKeyGetData reads it. Each record supplies scalar fields, '|'-separated task id and trigger
 * position lists, and three gift content maps written as key:value pairs joined by '|'. Init does
 * not clear the dictionary, so a second run with the same ids throws on the duplicate key.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class LevelData
{
    static Dictionary<int, LevelData> s_dicLevelData = new Dictionary<int, LevelData>();

    /// <summary>
    /// 关卡配置ID
    /// </summary>
    public int id
    {
        get;
        set;
    }
    /// <summary>
    /// 背景图
    /// </summary>
    public string bmg
    {
        get;
        set;
    }
    public string sceneName
    {
        get;
        set;
    }
    public float gameTime
    {
        get;
        set;
    }
    /// <summary>
    /// Each gift content map is filled from its own giftContentN column in Init.
    /// </summary>
    public Dictionary<int, int> dicGiftContent1 { get; set; }
    public Dictionary<int, int> dicGiftContent2 { get; set; }
    public Dictionary<int, int> dicGiftContent3 { get; set; }

    /// <summary>
    /// 通过礼物1配置id
    /// </summary>
    public int passGift1 { get; set; }

    /// <summary>
    /// 通过礼物2配置id
    /// </summary>
    public int passGift2 { get; set; }
    /// <summary>
    /// 通关条件
    /// </summary>
    public byte passConditions { get; set; }

    /// <summary>
    /// 关卡任务配置ID
    /// </summary>
    public List<int> lstTaskId { get; set; }

    /// <summary>
    /// 礼物触发点
    /// </summary>
    public List<float> lstTriggerGiftPosX { get; set; }

    public static void Init(string _path)
    {
        string[] arr_json = ConfigLoadJson.LoadJson(_path);

        for (int i = 0; i < arr_json.Length; i++)
        {
            JsonData jd = JsonMapper.ToObject(arr_json[i]);
            var t_CreateModel = new LevelData();
            // Every field is read with jd[...] and then parsed, so a missing column or a
            // non-numeric value throws and stops loading at that record.
            t_CreateModel.id = int.Parse(jd["id"].ToString());
            t_CreateModel.bmg = jd["bmg"].ToString();
            t_CreateModel.sceneName = jd["sceneName"].ToString();
            t_CreateModel.gameTime = float.Parse(jd["gameTime"].ToString());
            t_CreateModel.passGift1 = int.Parse(jd["passGift1"].ToString());
            t_CreateModel.passGift2 = int.Parse(jd["passGift2"].ToString());
            t_CreateModel.passConditions = byte.Parse(jd["passConditions"].ToString());
            t_CreateModel.lstTaskId = DataReader.SplitStringToIntList(jd["taskId"].ToString(), '|');
            t_CreateModel.lstTriggerGiftPosX = DataReader.SplitStringToFloatList(jd["triggerGiftPos"].ToString(), '|');
            //dicGiftContent1
            t_CreateModel.dicGiftContent1 = new Dictionary<int, int>();
            t_CreateModel.dicGiftContent2 = new Dictionary<int, int>();
            t_CreateModel.dicGiftContent3 = new Dictionary<int, int>();
            string[] temp;
            string[] temp2;
            // Example: "1001:2|1002:5" splits into "1001:2" and "1002:5", giving entries 1001→2
            // and 1002→5. An empty column still yields one empty segment that fails int.Parse, and
            // a repeated key throws in Add, so every segment must be a unique key:value pair.
            temp = jd["giftContent1"].ToString().Split('|');
            for (int j = 0; j < temp.Length; j++)
            {
                temp2 = temp[j].Split(':');
                t_CreateModel.dicGiftContent1.Add(int.Parse(temp2[0]), int.Parse(temp2[1]));
            }
            //dicGiftContent2
            temp = jd["giftContent2"].ToString().Split('|');
            for (int j = 0; j < temp.Length; j++)
            {
                temp2 = temp[j].Split(':');
                t_CreateModel.dicGiftContent2.Add(int.Parse(temp2[0]), int.Parse(temp2[1]));
            }
            //dicGiftContent3
            temp = jd["giftContent3"].ToString().Split('|');
            for (int j = 0; j < temp.Length; j++)
            {
                temp2 = temp[j].Split(':');
                t_CreateModel.dicGiftContent3.Add(int.Parse(temp2[0]), int.Parse(temp2[1]));
            }
            // Added only after all three maps parse, so a record that fails partway is never
            // stored.
            s_dicLevelData.Add(t_CreateModel.id, t_CreateModel);
        }

    }

    public static LevelData SetKeyGetData(int _key)
    {
        // Returns null rather than throwing for an unknown id.
        if (s_dicLevelData.ContainsKey(_key))
        {
            return s_dicLevelData[_key];
        }
        return null;
    }
}
