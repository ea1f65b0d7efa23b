/*
 * Brackets the player's behaviour index 5 by state name: AtkBehaviorStart(5) fires only on
 * entering a state named Skill3, and AtkBehaviorEnd(5) only on leaving one named Skill3Back, so
 * other states this behaviour sees trigger neither call.
 */
using UnityEngine;

public class Skill3CallBack : StateMachineBehaviour
{
    // OnStateEnter stateInfo参数给你
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(stateInfo.IsName("Skill3"))
            SingletonNoMono<RoleService>.Instance.GetPlayer().AtkBehaviorStart(5);
    }

    // OnStateExit
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        if(stateInfo.IsName("Skill3Back"))
            SingletonNoMono<RoleService>.Instance.GetPlayer().AtkBehaviorEnd(5);
    }
}
