/*
 * Holds field of view, position and rotation values editable in the Inspector; the component also
 * runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraTest : MonoBehaviour {

    public float m_FOV;

    public Vector3 m_InitialPos;

    public Quaternion m_InitialRotate;

    // Use this for initialization
    void Start () {
    }

    void Update()
    {
    }


}
