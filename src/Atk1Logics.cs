/*
 * Runs the first basic attack as a single timed hit. ResetCd takes the skill id from slot 0 of the
 * level's pAtkSkillList and reads that skill's range from the skill table, then arms a timer.
 * DataUpdate advances the timer and, once it passes 0.1 seconds, runs DoCalculateDamage once and
 * disarms until the next ResetCd. The hit checks each non-null monster and barrier in the lists
 * from LoadMonsterEditor, keeps those closer than the range and within m_SkillAngle of the role's
 * facing, and passes them to RoleService for damage or breaking.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 基础普攻1逻辑
/// </summary>
public class Atk1Logics : AtkLogics
{
    private float m_SkillTime; //技能时间
    private float m_DelayTime; //延迟时间
    private bool m_Reset;    //技能运行开始

    private float m_SkillDist;
    public float m_SkillAngle = 160;    // 技能最大角度

    public Atk1Logics(Role role) : base(role)
    {

    }

    public override void ResetCd()
    {
        base.ResetCd();
        m_AtkSkillId = DataCenter.Instance.Get_LevelData().pAtkSkillList[0];    // 技能id
        m_SkillDist = SkillData.GetSkillDataDic()[m_AtkSkillId].atkSkillDist;// 技能距离

        m_SkillTime = 0;
        m_DelayTime = 0.1f; // 伤害计算的延时时间
        m_Reset = true; //这个技能会更新
    }

    public override void DataUpdate(float deltaTime)
    {
        if (m_Reset)
        {
            m_SkillTime += deltaTime;
            // The test is strict, so with 0.03 s frames the hit lands on the fourth frame (timer
            // 0.12), not the third (0.09).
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
        // Only the direction of forward matters, because it is normalized before the dot product;
        // scaling by the range does not change the angle.
        Vector3 forward = m_Role.transform.rotation * Vector3.forward * m_SkillDist;
        for (int i = 0; i < count; i++)
        {
            if (monsterFind[i] != null)
            {
                theDist = Vector3.Distance(m_Role.transform.position, monsterFind[i].transform.position);
                if (theDist < m_SkillDist)
                {
                    Vector3 targetDir = monsterFind[i].transform.position - m_Role.transform.position;
                    // Acos gives 0 to 180 degrees, so the 160 limit rejects only targets within 20
                    // degrees of straight behind; a target exactly at the role's position has a
                    // zero direction, giving dot 0 and 90 degrees, and is hit.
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
