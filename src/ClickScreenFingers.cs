using UnityEngine;

/// <summary>
/// Screen-tap layer of the main scene. MainScene adds it on a new GameObject at each Setup; that
/// object belongs to the scene and goes with it when the next scene loads.
/// </summary>
public class ClickScreenFingers : MonoBehaviour
{
}
