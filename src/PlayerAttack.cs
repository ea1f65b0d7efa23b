/*
 * Player normal-attack logic; its OnInit is empty, so Init only sets the flag.
 */
using UnityEngine;

/// <summary>
/// 玩家的普通攻击逻辑
/// </summary>
public class PlayerAttack : RoleLogic
{
    public PlayerAttack(IRole role)
        : base(role)
    {
    }
    protected override void OnInit()
    {
    }
}
