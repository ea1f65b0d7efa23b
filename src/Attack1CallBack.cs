/*
 * Animator state hook for the first attack: entering the state calls the player's
 * AtkBehaviorStart(0) and leaving it calls AtkBehaviorEnd(0).
 */
using UnityEngine;

public class Attack1CallBack : StateMachineBehaviour
{
    // OnStateEnter stateInfo参数给你
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        SingletonNoMono<RoleService>.Instance.GetPlayer().AtkBehaviorStart(0);
    }

    // OnStateExit
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        // The exit call is skipped when GetPlayer returns null; entry has no such check.
        if (SingletonNoMono<RoleService>.Instance.GetPlayer() != null)
        {
            SingletonNoMono<RoleService>.Instance.GetPlayer().AtkBehaviorEnd(0);
        }
        
    }
}
