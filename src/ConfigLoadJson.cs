using UnityEngine;
using System;

public class ConfigLoadJson{

    public static string FilePath(string _strFileName)
    {
        string filepath = string.Empty;
        filepath = "jar:file://" + Application.dataPath + "!/assets/" + _strFileName;
        return filepath;
    }

    /// <summary>
    /// Loads a TextAsset from Resources (path without extension) and splits it on '@'. Returns null
    /// when the asset is not found.
    /// </summary>
    public static string[] LoadJson(string _pathFile)
    {
        TextAsset file = Resources.Load(_pathFile) as TextAsset;
        if (file == null)
        {
            Debug.LogError("找不到这个配置");
            return null;
        }

        string fileContent = file.text;

        string[] jsonArr = fileContent.Split('@');

        return jsonArr;
    } 
}
