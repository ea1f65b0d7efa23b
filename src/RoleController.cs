using UnityEngine;

/// <summary>
/// Gates a role's behaviour changes through per-behaviour bitmasks.
/// </summary>
public class RoleController : IRoleController
{
    protected IRole role;

    /// <summary>
    /// Sized 8, so behaviour values used as indices must be 0 to 7.
    /// </summary>
    protected int[] behaviourRestricts = new int[BEHAVIOUR_MAX_BIT];

    private const int BEHAVIOUR_MAX_BIT = 8;

    public RoleController(IRole role)
    {
        this.role = role;
    }

    private bool mInit;

    public void Init()
    {
        // OnInit runs only on the first Init call.
        if (!mInit)
        {
            OnInit();
            mInit = true;
        }
    }

    protected virtual void OnInit() { }

    public virtual void Update(float deltaTime)
    {
    }

    public virtual void Exit()
    {
    }

    protected static int GetBehaviourRestrict(params int[] behaviours)
    {
        int behaviourRestrict = 0;
        for (int i = 0; i < behaviours.Length; i++)
        {
            // Example: behaviours 1 and 3 give 2 | 8 = 10.
            behaviourRestrict |= (1 << (behaviours[i] & 0x1f));
        }
        return behaviourRestrict;
    }

    public bool CheckBehaviourRestrict(int next)
    {
        int restriction = behaviourRestricts[role.behaviour];
        // Returns true when the current behaviour's mask does not block next.
        return (restriction & (1 << next)) == 0;
    }
}
