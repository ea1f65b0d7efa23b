/*
 * Parses prop records with id, type, name, model and value into a static dictionary keyed by id;
 * Init clears it first, so reloading replaces earlier entries.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class PropData
{
    static Dictionary<int, PropData> s_dicPropData = new Dictionary<int, PropData>();

    public int id
    {
        get;
        set;
    }

    public int type
    {
        get;
        set;
    }

    public string name
    {
        get;
        set;
    }

    public int model
    {
        get;
        set;
    }

    public int value
    {
        get;
        set;
    }

    public static void Init(string _path)
    {
        s_dicPropData.Clear();

        string[] arr_json = ConfigLoadJson.LoadJson(_path);
        for (int i = 0; i < arr_json.Length; i++)
        {

            JsonData jd = JsonMapper.ToObject(arr_json[i]);
            var t_CreateModel = new PropData();
            t_CreateModel.id = int.Parse(jd["id"].ToString());
            t_CreateModel.name = jd["name"].ToString();
            t_CreateModel.model = int.Parse(jd["model"].ToString());
            // value is parsed as an int, so a decimal in that column throws.
            t_CreateModel.value = int.Parse(jd["value"].ToString());
            t_CreateModel.type = int.Parse(jd["type"].ToString());
            // A duplicate id within one load throws, leaving the records read so far in place.
            s_dicPropData.Add(t_CreateModel.id, t_CreateModel);
        }
    }

    public static PropData SetKeyGetData(int _key)
    {
        // Unknown ids give null.
        if (s_dicPropData.ContainsKey(_key))
        {
            return s_dicPropData[_key];
        }
        return null;

    }

}
