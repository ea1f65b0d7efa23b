/*
 * Forwards joystick events from the touch UI to the current player, which is fetched from
 * RoleService on every call.
 */
using UnityEngine;

/// <summary>
/// Joystick event handlers. Start, move and release do nothing while no player exists.
/// </summary>
public class EasyTouchTool : MonoBehaviour
{
    public void On_JoystickMove(Vector2 direction)
    {
        Player player = SingletonNoMono<RoleService>.Instance.GetPlayer();
        if (player != null)
        {
            // The direction is set before Move, so each move event uses the latest stick vector.
            player.SetDirection(direction);
            player.Move();
        }
    }

    public void On_StartMove()
    {
        Player player = SingletonNoMono<RoleService>.Instance.GetPlayer();
        if (player != null)
        {
            player.MoveAction(false);
        }
    }

    public void On_TouchUp()
    {
        Player player = SingletonNoMono<RoleService>.Instance.GetPlayer();
        if (player != null)
        {
            // Zeroes the direction before Idle, so no stick vector stays stored on the player.
            player.SetDirection(Vector2.zero);
            player.Idle();
        }
    }
}
