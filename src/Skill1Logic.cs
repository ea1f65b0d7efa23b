/*
 * Runs the first skill as a cooldown plus a series of timed area hits. Init must come before
 * ResetCd, because it sets the skill id (slot 3 of the level's list), the range and the SKILL_<id>
 * event tag that the later calls use. ResetCd loads the cooldown, behaviour time and hit schedule
 * from the skill table. DataUpdate then counts down and broadcasts the cooldown, fires
 * DoCalculateDamage at each scheduled time, and stops once every time has been used. Each hit
 * strikes all monsters and barriers within range of the player, with no facing check.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 技能1攻击，10度燕返
/// </summary>
public class Skill1Logic : SkillLogics
{
    private float m_SkillTime; // 技能时间
    private float m_SkillDist;  // 技能距离
    private int attackCount;
    private List<float> atkTimeList;    //attack技能伤害事件
    private float nextAtkTime;          // 伤害技能触发

    public Skill1Logic(Role role):base(role)
    {
    }

    public override void Init()
    {
        base.Init();
        // 从玩家身上身上获取关卡数据 ,给玩家技能进行换技能组
        m_AtkSkillId = DataCenter.Instance.Get_LevelData().pAtkSkillList[3];   // 获取关卡对应的技能组
        m_SkillDist = SkillData.GetSkillDataDic()[m_AtkSkillId].atkSkillDist;

        m_EvtTag = string.Format("SKILL_{0}", m_AtkSkillId);

    }

    public override void ResetCd()
    {
        base.ResetCd();
        m_CD = SkillData.GetSkillDataDic()[m_AtkSkillId].cdTime;
        m_SkillTime = 0;

        m_BehaviorTime = SkillData.GetSkillDataDic()[m_AtkSkillId].behaviorTime;

        attackCount = 0;

        // 攻击动作的相关支持
        m_OrgSkillTmList = SkillData.GetSkillDataDic()[m_AtkSkillId].atkSkillTmList;
        // Hits are removed from this copy, while m_OrgSkillTmList keeps its count as the bound on
        // attackCount; an empty schedule makes the atkTimeList[0] read throw.
        atkTimeList = new List<float>();
        atkTimeList.AddRange(m_OrgSkillTmList);
        nextAtkTime = atkTimeList[0];

        m_Reset = true; //这个技能会更新
    }

    public override void DataUpdate(float deltaTime)
    {
        if (m_CD > 0f)
        {
            m_CD -= deltaTime;
            // The countdown can end slightly below zero: with 0.01 left and a 0.016 s frame, the
            // last value sent is -0.006.
            SingletonNoMono<MessageCenter>.Instance.Run<float>(m_EvtTag, m_CD);
        }

        if (m_Reset)
        {
            // This check stops the schedule. With times [0.2, 0.5], hits land on the first frames
            // past 0.2 and past 0.5. nextAtkTime stays at 0.5 once the list is empty, and on the
            // next frame attackCount 2 > 1 disarms the schedule.
            if (attackCount > m_OrgSkillTmList.Count - 1)
            {
                m_Reset = false;
                return;
            }
            m_SkillTime += deltaTime;
            // At most one hit is dealt per frame; a long frame that passes two scheduled times
            // delivers the second hit on the following frame.
            if (m_SkillTime > nextAtkTime)
            {
                atkTimeList.RemoveAt(0);
                if (atkTimeList.Count > 0)
                {
                    nextAtkTime = atkTimeList[0];
                }
                DoCalculateDamage();
                attackCount++;
            }
        }

        if (m_BehaviorTime > 0)
        {
            m_BehaviorTime -= deltaTime;
        }
    }

    /// <summary>
    /// 计算伤害
    /// </summary>
    private void DoCalculateDamage()
    {
        // 怪
        if (LoadMonsterEditor.Instance == null || SingletonNoMono<RoleService>.Instance.GetPlayer() == null)
        {
            return;
        }

        Vector3 playerPos = SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position;
        List<Monster> monsterFind = LoadMonsterEditor.Instance.GetLstMonster();
        int count = monsterFind.Count;
        for (int i = 0; i < count; i++)
        {
            if (monsterFind[i]!=null && Vector3.Distance(playerPos, monsterFind[i].transform.position) < m_SkillDist &&monsterFind[i]!=null)
            {
                // 怪
                SingletonNoMono<RoleService>.Instance.CalculateDamageValue(monsterFind[i], m_AtkSkillId, false);
            }
        }

        // 障碍物
        List<Barrier> barriers = LoadMonsterEditor.Instance.GetLstBarrier();
        count = barriers.Count;
        for (int i = 0; i < count; i++)
        {
            if (barriers[i] != null && Vector3.Distance(playerPos, barriers[i].transform.position) < m_SkillDist && barriers[i] != null)
            {
                SingletonNoMono<RoleService>.Instance.BreakBarriers(barriers[i]);
            }
        }
    }

    // 技能播放结束
    public override void Exit()
    {
        // Clearing the cooldown and m_Reset stops both the countdown broadcasts and any remaining
        // scheduled hits.
        m_CD = 0f;
        m_Reset = false;
    }
}
