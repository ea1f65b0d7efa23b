using UnityEngine;

/// <summary>
/// Transform helpers for UI objects.
/// </summary>
public static class TransformExtension
{
    /// <summary>
    /// The transform as a RectTransform (a UI object's transform is one).
    /// </summary>
    public static RectTransform rectTransform(this Transform transform)
    {
        RectTransform rect = transform as RectTransform;
        if (rect == null)
        {
            rect = transform.GetComponent<RectTransform>();
        }
        return rect;
    }
}
