using UnityEngine;

/// <summary>
/// Each behaviour index holds a bit mask, and a set bit blocks a change to that behaviour. Entries
/// left at 0 block nothing.
/// </summary>
public class PlayerController : RoleController
{
    public PlayerController(IRole role)
        : base(role)
    {
        behaviourRestricts[0] = 0;
        behaviourRestricts[1] = 0;
        // While in behaviour 2, changes to 0, 1, 3 and 5 are blocked. For example, the mask is
        // 0b101011, which is 43.
        behaviourRestricts[2] = RoleController.GetBehaviourRestrict(
            1,
            3,
            5,
            0
            );
        // While in behaviour 3, changes to 0, 1 and 5 are blocked.
        behaviourRestricts[3] = RoleController.GetBehaviourRestrict(
            1,
            5,
            0
            );
        behaviourRestricts[5] = RoleController.GetBehaviourRestrict(
            1,
            2,
            3,
            4,
            0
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
