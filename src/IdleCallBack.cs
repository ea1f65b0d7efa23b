/*
 * On entering the idle animator state, puts the player into its idle state and, if the player
 * still has a non-zero input direction, restarts movement so that held controls keep the player
 * moving.
 */
using UnityEngine;

public class IdleCallBack : StateMachineBehaviour
{
    // OnStateEnter stateInfo参数给你
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Nothing happens when no player exists.
        if (SingletonNoMono<RoleService>.Instance.GetPlayer() != null)
        {
            SingletonNoMono<RoleService>.Instance.GetPlayer().SetIdleState();
            if (SingletonNoMono<RoleService>.Instance.GetPlayer().GetDirection() != Vector2.zero)
            {//保持操控的继续运动
                SingletonNoMono<RoleService>.Instance.GetPlayer().MoveAction(true);
            }
        }
    }

    // OnStateExit
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
    }
}
