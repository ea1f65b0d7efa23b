using UnityEngine;

/// <summary>
/// Base of the project's UI components. OnInit runs once from Awake, so a component is ready as
/// soon as it is added or instantiated. Kept non-abstract: GiftBtnPanel looks up a plain UIBase.
/// </summary>
public class UIBase : MonoBehaviour
{
    void Awake()
    {
        OnInit();
    }

    protected virtual void OnInit()
    {
    }

    /// <summary>
    /// The component T on the child at childPath (e.g. "Btn/BtnBegin"), or null when the child or
    /// the component is missing.
    /// </summary>
    public T GetComponent<T>(string childPath) where T : Component
    {
        Transform child = transform.Find(childPath);
        if (child == null)
        {
            return null;
        }
        return child.GetComponent<T>();
    }
}
