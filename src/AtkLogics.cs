/*
 * Base for attack logic that stores the owning role and the skill id; every virtual here is empty,
 * so subclasses supply ResetCd, DataUpdate and Exit behaviour.
 */
using UnityEngine;
/// <summary>
/// 技能脚本的基类，用于约束统一的函数
/// </summary>
public class AtkLogics : IRoleLogic
{
    public int m_AtkSkillId;    // 攻击技能id

    protected Role m_Role;

    public AtkLogics(Role role)
    {
        m_Role = role;
    }

    public virtual void Init()
    {

    }

    //重置cd 重置进入技能模式的时间
    public virtual void ResetCd()
    {
        
    }

    //公共的功能结构
    public virtual void DataUpdate(float deltaTime)
    {

    }

    //退出技能模式
    public virtual void Exit()
    {

    }


}
