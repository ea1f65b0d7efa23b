// Stand-in for EasyTouch's ETCJoystick (not EasyTouch): src only sets visible; the joystick events are wired in a prefab that is not shipped.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
    public bool visible { get; set; } = true;
}
