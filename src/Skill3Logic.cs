/*
 * Timed multi-hit skill that uses the sixth id in the player's skill list. ResetCd starts a cast
 * by loading the cooldown, behaviour time and hit offsets from SkillData. DataUpdate then fires
 * one damage pass each time the elapsed cast time passes the next offset, until every offset is
 * used. Skill 210123 checks boxes beside the player; any other id checks the distance to every
 * listed monster and barrier. While the cooldown is positive, it is broadcast each frame under
 * SKILL_<id>.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skill3Logic : SkillLogics
{
    float m_SkillTime;
    private float m_SkillDist;//攻击距离
    private int attackCount;
    private List<float> atkTimeList;
    private float nextAtkTime;

    public Skill3Logic(Role role) : base(role)
    {
    }

    public override void Init()
    {
        base.Init();
        // Index 5 requires at least six ids in pAtkSkillList.
        m_AtkSkillId = DataCenter.Instance.Get_LevelData().pAtkSkillList[5];
        m_SkillDist = SkillData.GetSkillDataDic()[m_AtkSkillId].atkSkillDist;
        m_EvtTag = string.Format("SKILL_{0}", m_AtkSkillId);
    }

    public override void ResetCd()
    {
        base.ResetCd();
        m_CD = SkillData.GetSkillDataDic()[m_AtkSkillId].cdTime;
        m_SkillTime = 0;
        m_BehaviorTime = SkillData.GetSkillDataDic()[m_AtkSkillId].behaviorTime;
        m_OrgSkillTmList = SkillData.GetSkillDataDic()[m_AtkSkillId].atkSkillTmList;
        atkTimeList = new List<float>();
        // This is a copy, so RemoveAt below uses up offsets without changing the list held in
        // SkillData.
        atkTimeList.AddRange(m_OrgSkillTmList);
        attackCount = 0;
        // An empty offset list throws here.
        nextAtkTime = atkTimeList[0];
        m_Reset = true;
    }

    public override void DataUpdate(float deltaTime)
    {
        if (m_CD > 0)
        {
            m_CD = m_CD - deltaTime;
            SingletonNoMono<MessageCenter>.Instance.Run(m_EvtTag, m_CD);
        }

        if (m_Reset == true)
        {
            // Ends the cast once every offset has fired; attackCount counts the hits.
            if (attackCount > m_OrgSkillTmList.Count - 1)
            {
                m_Reset = false;
                return;
            }

            m_SkillTime += deltaTime;
            // At most one hit fires per frame. With offsets [0.2, 0.5] and a deltaTime of 0.15,
            // hits land at 0.3 and 0.6, and the count check ends the cast on the next frame.
            if (m_SkillTime > nextAtkTime)
            {
                atkTimeList.RemoveAt(0);
                // After the last offset, nextAtkTime keeps its old value; the count check above
                // stops the cast on the next frame.
                if (atkTimeList.Count > 0)
                {
                    nextAtkTime = atkTimeList[0];
                }
                DoCalculateDamage();
                attackCount++;
            }
        }

        // IsSkilling reads this countdown, which runs separately from the hit offsets.
        if (m_BehaviorTime > 0)
        {
            m_BehaviorTime -= deltaTime;
        }
    }

    private void DoCalculateDamage()
    {
        if (LoadMonsterEditor.Instance == null ||
            SingletonNoMono<RoleService>.Instance.GetPlayer() == null)
        {
            return;
        }
        // This skill hits boxes on one side of the player; every other id uses a radius around the
        // player.
        if (m_AtkSkillId == 210123)
        {
            Vector3 roleLookDir = SingletonNoMono<RoleService>.Instance.GetPlayer().transform.localEulerAngles;
            // Yaw in [270, 360) or [0, 91] gives 1, any other yaw gives 0.
            int isLeft = ((roleLookDir.y < 360f && roleLookDir.y >= 270f) || (roleLookDir.y >= 0 && roleLookDir.y <= 91f)) == true ? 1 : 0;

            Collider[] hitColliders = null;

            // When isLeft is 1 the box is centred 3 units toward -x, otherwise 3 units toward +x.
            // The size is given as half-extents, so the box spans 2 × m_SkillDist along x and 4
            // along y and z.
            if (isLeft == 1)
            {
                hitColliders = Physics.OverlapBox(SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position - 3f * Vector3.right, new Vector3(m_SkillDist, 2f, 2f), Quaternion.identity, 512);
            }
            else
            {
                hitColliders = Physics.OverlapBox(SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position - 3f * Vector3.left, new Vector3(m_SkillDist, 2f, 2f), Quaternion.identity, 512);
            }
            int i = 0;
            int len = hitColliders.Length;
            // Results of the layer mask 512 query. Each collider whose parent holds a Monster gets
            // one damage pass, so a monster with two such colliders inside the box is hit twice.
            for (i = 0; i < len; i++)
            {
                if (hitColliders[i].transform.parent != null)
                {
                    Monster monster = hitColliders[i].transform.parent.GetComponent<Monster>();
                    if (monster != null)
                    {
                        SingletonNoMono<RoleService>.Instance.CalculateDamageValue(monster, m_AtkSkillId, false);
                    }
                }
            }

            if (isLeft == 1)
            {
                hitColliders = Physics.OverlapBox(SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position - 3f * Vector3.right, new Vector3(m_SkillDist, 2f, 2f), Quaternion.identity, 1024);
            }
            else
            {
                hitColliders = Physics.OverlapBox(SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position - 3f * Vector3.left, new Vector3(m_SkillDist, 2f, 2f), Quaternion.identity, 1024);
            }
            len = hitColliders.Length;
            // Results of the layer mask 1024 query. Here the Barrier is read from the collider's
            // own transform, and it loses 1 HP.
            for (i = 0; i < len; i++)
            {
                if (hitColliders[i].transform != null)
                {
                    Barrier barrier = hitColliders[i].transform.GetComponent<Barrier>();
                    if (barrier != null)
                    {
                        SingletonNoMono<RoleService>.Instance.BreakBarriers(barrier);
                    }
                }
            }
        }
        else
        {
            Vector3 playerPos = SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position;
            List<Monster> lstMonster = LoadMonsterEditor.Instance.GetLstMonster();
            for (int i = 0, len = lstMonster.Count; i < len; i++)
            {
                // Uses strict less-than, so a monster exactly m_SkillDist away is missed.
                if (lstMonster[i] != null && Vector3.Distance(playerPos, lstMonster[i].transform.position) < m_SkillDist
                    && lstMonster[i] != null)
                {

                    SingletonNoMono<RoleService>.Instance.CalculateDamageValue(lstMonster[i], m_AtkSkillId, false);
                }
            }
            List<Barrier> lstBarrier = LoadMonsterEditor.Instance.GetLstBarrier();
            for (int i = 0, len = lstBarrier.Count; i < len; i++)
            {
                if (lstBarrier[i] != null && Vector3.Distance(playerPos, lstBarrier[i].transform.position) < m_SkillDist
                    && lstBarrier[i] != null)
                {
                    SingletonNoMono<RoleService>.Instance.BreakBarriers(lstBarrier[i]);
                }
            }
        }

    }

    public override void Exit()
    {
        // m_BehaviorTime is left alone, so Exit does not change IsSkilling's result.
        m_CD = 0;
        m_Reset = false;
    }
}
