/*
 * Loads a prefab from Resources by path and instantiates it, with overloads filling in no parent,
 * the origin and no rotation.
 */
using UnityEngine;
using System;

public class ObjectUtil
{
    public static GameObject CreateGameObject(string path)
    {
        return CreateGameObject(path, null, Vector3.zero, Quaternion.identity);
    }

    public static GameObject CreateGameObject(string path, Transform parent)
    {
        return CreateGameObject(path, parent, Vector3.zero, Quaternion.identity);
    }

    public static GameObject CreateGameObject(string path, Transform parent, Vector3 pos)
    {
        return CreateGameObject(path, parent, pos, Quaternion.identity);
    }

    public static GameObject CreateGameObject(string path, Transform parent, Vector3 pos, Quaternion rot)
    {
        GameObject prefab = Resources.Load<GameObject>(path);

        if (prefab == null)
        {
            // A missing prefab is logged and yields null, so callers must check the result.
            Debug.LogError("Error：can't find prefab, path:" + path);
            return null;
        }

        GameObject go = GameObject.Instantiate(prefab, pos, rot);

        // Strips the "(Clone)" suffix that Instantiate adds, so the instance carries the prefab's
        // name.
        go.name = go.name.Replace("(Clone)", string.Empty);

        if (parent != null)
        {
            // With worldPositionStays false, pos and rot become local to the parent.
            go.transform.SetParent(parent, false);
        }

        return go;
    }
}
