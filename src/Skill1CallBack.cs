/*
 * Brackets the player's behaviour index 3 by state name: AtkBehaviorStart(3) fires only on
 * entering a state named Skill1, and AtkBehaviorEnd(3) fires only on leaving one named Skill1Back,
 * so other states this behaviour sees trigger neither call.
 */
using UnityEngine;

//技能进入退出回调
public class Skill1CallBack : StateMachineBehaviour
{
    // OnStateEnter stateInfo参数给你
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if( stateInfo.IsName("Skill1"))
            SingletonNoMono<RoleService>.Instance.GetPlayer().AtkBehaviorStart(3);
    }

    // OnStateExit
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        if(stateInfo.IsName("Skill1Back"))
            SingletonNoMono<RoleService>.Instance.GetPlayer().AtkBehaviorEnd(3);
    }
}
