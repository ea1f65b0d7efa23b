/*
 * Base for role logic with one-time setup: Init runs OnInit only on its first call, while Exit
 * calls OnExit every time.
 */
using UnityEngine;

public class RoleLogic : IRoleLogic
{
    protected IRole role;
    private bool mInit = false;

    public RoleLogic(IRole role)
    {
        this.role = role;
    }

    public void Init()
    {
        if (mInit == false)
        {
            OnInit();
            mInit = true;
        }
    }

    public void Exit()
    {
        // mInit stays true here, so a later Init does not run OnInit again.
        OnExit();
    }

    public virtual void DataUpdate(float deltaTime)
    {

    }

    protected virtual void OnInit()
    {

    }
    protected virtual void OnExit()
    {

    }


}
