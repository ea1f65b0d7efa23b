using UnityEngine;

/// <summary>
/// Makes instances of Resources prefabs, used through SingletonNoMono&lt;ResourceManager&gt;. Same
/// rules as ObjectUtil.CreateGameObject: "(Clone)" is stripped from the name, the parent is set
/// keeping local values, and a missing prefab is logged and gives null.
/// </summary>
public class ResourceManager
{
    public GameObject CreateGameObject(string path)
    {
        return ObjectUtil.CreateGameObject(path);
    }

    public GameObject CreateGameObject(string path, Transform parent)
    {
        return ObjectUtil.CreateGameObject(path, parent);
    }
}
