/*
 * Animator state hook for behaviour index 4, calling the player's AtkBehaviorStart(4) on entering
 * any state it is attached to and AtkBehaviorEnd(4) on leaving it.
 */
using UnityEngine;

public class Skill2CallBack : StateMachineBehaviour
{
    // OnStateEnter stateInfo参数给你
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        SingletonNoMono<RoleService>.Instance.GetPlayer().AtkBehaviorStart(4);
    }

    // OnStateExit
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        SingletonNoMono<RoleService>.Instance.GetPlayer().AtkBehaviorEnd(4);
    }
}
