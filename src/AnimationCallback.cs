using UnityEngine;

/// <summary>
/// Sits beside a legacy Animation (the damage numbers) and calls complete when a clip that does
/// not loop has finished, with the clip's name and this object's transform.
/// </summary>
public class AnimationCallback : MonoBehaviour
{
    public delegate void AnimationComplete(string type, Transform target);

    public AnimationComplete complete;

    /// <summary>
    /// Sent by the Animation on this object when a clip ends.
    /// </summary>
    void OnAnimationFinished(string clip)
    {
        if (complete != null)
        {
            complete(clip, transform);
        }
    }
}
