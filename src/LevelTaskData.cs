/*
 * Parses level task records, each an id, a byte type, and description and value strings, into a
 * static dictionary keyed by id.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class LevelTaskData
{
    static Dictionary<int, LevelTaskData> s_dicLevelTaskData = new Dictionary<int, LevelTaskData>();

    public int id
    {
        get;
        set;
    }
    public byte type
    {
        get;
        set;
    }
    public string describe
    {
        get;
        set;
    }
    public string value
    {
        get;
        set;
    }


    public static void Init(string _path)
    {
        string[] arr_json = ConfigLoadJson.LoadJson(_path);

        for (int i = 0; i < arr_json.Length; i++)
        {
            JsonData jd = JsonMapper.ToObject(arr_json[i]);
            LevelTaskData t_CreateModel = new LevelTaskData();
            t_CreateModel.id = int.Parse(jd["id"].ToString());
            // type must parse as a byte (0 to 255), otherwise Init throws.
            t_CreateModel.type = byte.Parse(jd["type"].ToString());
            t_CreateModel.describe = jd["describe"].ToString();            
                        
            t_CreateModel.value = jd["value"].ToString();           
           
            // Duplicate ids throw, and nothing clears the dictionary, so Init can run only once.
            s_dicLevelTaskData.Add(t_CreateModel.id, t_CreateModel);
        }

    }

    public static LevelTaskData SetKeyGetData(int _key)
    {
        // Unknown ids give null.
        if (s_dicLevelTaskData.ContainsKey(_key))
        {
            return s_dicLevelTaskData[_key];
        }
        return null;

    }
}
