using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using LitJson;

/// <summary>
/// Base of records saved on the device (PlayerData, SystemData). The public fields are stored as
/// one JSON object in PlayerPrefs under the type's name; properties are not saved, so derived
/// data such as PlayerData.m_dicOpenLevel is rebuilt after loading.
/// </summary>
public class LocalDataBase<T> where T : new()
{
    private static string SaveKey
    {
        get { return typeof(T).Name; }
    }

    /// <summary>
    /// Returns the saved record, or new T() (the new-player defaults) when nothing is saved.
    /// </summary>
    public static T Load()
    {
        if (!PlayerPrefs.HasKey(SaveKey))
        {
            return new T();
        }
        return JsonMapper.ToObject<T>(PlayerPrefs.GetString(SaveKey));
    }

    public void Save()
    {
        Dictionary<string, object> fields = new Dictionary<string, object>();
        foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            fields.Add(field.Name, field.GetValue(this));
        }
        PlayerPrefs.SetString(SaveKey, JsonMapper.ToJson(fields));
        PlayerPrefs.Save();
    }
}
