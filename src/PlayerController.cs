using UnityEngine;

/// <summary>
/// Player behaviour rules: each slot holds a bitmask of behaviours that may not follow the one that
/// indexes it.
/// </summary>
public class PlayerController : RoleController
{
    public PlayerController(IRole role)
        : base(role)
    {
        // A mask of 0 blocks nothing. Slots not set here, such as STRAKE, keep their default of 0.
        behaviourRestricts[BehaviourType.IDLE] = 0;
        behaviourRestricts[BehaviourType.MOVING] = 0;
        // While attacking, MOVING, SKILL, DEATH and IDLE are refused, but STRAKE is allowed.
        behaviourRestricts[BehaviourType.ATTACK] = RoleController.GetBehaviourRestrict(
            BehaviourType.MOVING,
            BehaviourType.SKILL,
            BehaviourType.DEATH,
            BehaviourType.IDLE
            );
        behaviourRestricts[BehaviourType.SKILL] = RoleController.GetBehaviourRestrict(
            BehaviourType.MOVING,
            BehaviourType.DEATH,
            BehaviourType.IDLE
            );
        // Once dead, every listed behaviour is refused; DEATH itself is not in the list.
        behaviourRestricts[BehaviourType.DEATH] = RoleController.GetBehaviourRestrict(
            BehaviourType.MOVING,
            BehaviourType.ATTACK,
            BehaviourType.SKILL,
            BehaviourType.STRAKE,
            BehaviourType.IDLE
            );
    }


    protected override void OnInit()
    {
    }

    public override void Exit()
    {
        base.Exit();
    }
}
