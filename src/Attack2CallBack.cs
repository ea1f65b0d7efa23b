/*
 * Animator state hook for the second attack, calling the player's AtkBehaviorStart(1) on state
 * entry and AtkBehaviorEnd(1) on exit, with no null check on the player.
 */
using UnityEngine;

public class Attack2CallBack : StateMachineBehaviour
{
    // OnStateEnter stateInfo参数给你
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
         SingletonNoMono<RoleService>.Instance.GetPlayer().AtkBehaviorStart(1);
    }

    // OnStateExit
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        SingletonNoMono<RoleService>.Instance.GetPlayer().AtkBehaviorEnd(1);
    }
}
