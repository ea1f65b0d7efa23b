/*
 * Loads key/value string pairs from a JSON config into a static dictionary indexed by key, and
 * hands that dictionary out for lookups.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class GlobalData
{
    static Dictionary<string, GlobalData> s_dicGlobalData = new Dictionary<string, GlobalData>();

    public string key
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
            var t_CreateModel = new GlobalData();
            t_CreateModel.key = jd["key"].ToString();
            t_CreateModel.value = jd["value"].ToString();

            // On a repeated key the first entry loaded wins and later ones are dropped, so calling
            // Init twice keeps the earlier values.
            if (!s_dicGlobalData.ContainsKey(t_CreateModel.key))
            {
                s_dicGlobalData.Add(t_CreateModel.key, t_CreateModel);
            }
        }

    }

    public static Dictionary<string, GlobalData> GetGlobalDataDic()
    {
        return s_dicGlobalData;
    }

}
