/// <summary>
/// 玩家的技能攻击
/// </summary>
public class PlayerStrike : RoleLogic
{
    public PlayerStrike(IRole role)
        : base(role)
    {
    }
    /// <summary>
    /// Empty, so Init on this logic only marks it as initialised.
    /// </summary>
    protected override void OnInit()
    {
    }
}
