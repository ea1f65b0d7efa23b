/*
 * Runs the second basic attack as one delayed hit, the same way as the first but with slot 1 of
 * the level's pAtkSkillList and a 0.2 second delay. ResetCd loads the skill id and range and arms
 * the timer. DataUpdate fires DoCalculateDamage on the first frame whose accumulated time exceeds
 * the delay, then stops until ResetCd runs again. Targets are the non-null monsters and barriers
 * closer than the range whose direction from the role lies within m_SkillAngle of its facing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 基础普攻逻辑
/// </summary>
public class Atk2Logics : AtkLogics
{
    private float m_SkillTime; //技能时间
    private float m_DelayTime; //延迟时间
    private bool m_Reset;    //技能运行开始
    private float m_SkillDist;
    public float m_SkillAngle = 160;    // 技能最大角度

    public Atk2Logics(Role role) : base(role)
    {

    }

    public override void ResetCd()
    {
        base.ResetCd();
        m_AtkSkillId = DataCenter.Instance.Get_LevelData().pAtkSkillList[1];    // 技能id
        m_SkillDist = SkillData.GetSkillDataDic()[m_AtkSkillId].atkSkillDist;   // 技能距离
        m_SkillTime = 0;
        // With 0.06 s frames the timer reads 0.06, 0.12, 0.18, 0.24, so damage is dealt on the
        // fourth frame.
        m_DelayTime = 0.2f; // 伤害计算的延时时间
        m_Reset = true; //这个技能会更新
    }

    public override void DataUpdate(float deltaTime)
    {
        if (m_Reset)
        {
            m_SkillTime += deltaTime;
            if (m_SkillTime > m_DelayTime)
            {
                DoCalculateDamage();
                m_Reset = false;
            }
        }
    }

    private void DoCalculateDamage()
    {
        // 怪
        List<Monster> monsterFind = LoadMonsterEditor.Instance.GetLstMonster();
        int count = monsterFind.Count;
        float theDist;
        // The range factor is removed again by normalized, so this vector only supplies the facing
        // direction.
        Vector3 forward = m_Role.transform.rotation * Vector3.forward * m_SkillDist;
        for (int i = 0; i < count; i++)
        {
            if (monsterFind[i] != null)
            {
                theDist = Vector3.Distance(m_Role.transform.position, monsterFind[i].transform.position);
                if (theDist < m_SkillDist)
                {
                    Vector3 targetDir = monsterFind[i].transform.position - m_Role.transform.position;
                    // The angle spans 0 to 180 degrees; against the 160 limit, a target directly
                    // to the side (90) is hit and one directly behind (180) is not.
                    float angle = Mathf.Acos(Vector3.Dot(forward.normalized, targetDir.normalized)) * Mathf.Rad2Deg;

                    if (angle <= m_SkillAngle)
                    {
                        // 计算伤害
                        SingletonNoMono<RoleService>.Instance.CalculateDamageValue(monsterFind[i], m_AtkSkillId, true);
                    }
                }
            }
        }

        // 障碍物
        List<Barrier> barriers = LoadMonsterEditor.Instance.GetLstBarrier();
        count = barriers.Count;
        for (int i = 0; i < count; i++)
        {
            if (barriers[i] != null)
            {
                theDist = Vector3.Distance(m_Role.transform.position, barriers[i].transform.position);
                if (theDist < m_SkillDist)
                {
                    Vector3 targetDir = barriers[i].transform.position - m_Role.transform.position;
                    float angle = Mathf.Acos(Vector3.Dot(forward.normalized, targetDir.normalized)) * Mathf.Rad2Deg;

                    if (angle <= m_SkillAngle)
                    {
                        // 怪的破坏效果
                        SingletonNoMono<RoleService>.Instance.BreakBarriers(barriers[i]);
                    }
                }
            }
        }
    }

    // 技能播放结束
    public override void Exit()
    {
    }
}
