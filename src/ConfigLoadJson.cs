/*
 * Reads a text resource from Resources and splits it on '@' into records; when the resource is
 * missing it logs an error and returns null. It can also build a jar-style path under the assets
 * folder.
 */
using UnityEngine;
using System;

public class ConfigLoadJson{

    public static string FilePath(string _strFileName)
    {
        return "jar:file://" + Application.dataPath + "!/assets/" + _strFileName;
    }

    public static string[] LoadJson(string _pathFile)
    {
        TextAsset file = Resources.Load(_pathFile) as TextAsset;
        if (file == null)
        {
            Debug.LogError("找不到这个配置");
            return null;
        }

        return file.text.Split('@');
    } 
}
