/*
 * Runs the second skill as a cooldown plus timed hits, with the same schedule handling as the
 * first skill but using slot 4 of the level's skill list. Init sets the skill id, range and event
 * tag, and must run before ResetCd, which loads the cooldown, behaviour time and hit times. Each
 * hit chooses one side of the player from its yaw and queries two axis-aligned physics boxes
 * centred three units to that side, one for monsters and one for barriers. The helpers in the
 * region at the end work on the x/z plane.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能2---地面劈砍
/// </summary>
public class Skill2Logic : SkillLogics
{
    private float m_SkillTime; // 技能时间
    private float m_SkillDist; // 技能距离
    private int attackCount;
    private List<float> atkTimeList;    //attack技能伤害事件
    private float nextAtkTime;          // 伤害技能触发

    public Skill2Logic(Role role) : base(role)
    {

    }

    public override void Init()
    {
        base.Init();
        m_AtkSkillId = DataCenter.Instance.Get_LevelData().pAtkSkillList[4];   // 获取关卡对应的技能组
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
        // The copy is used up hit by hit, while m_OrgSkillTmList keeps its count as the stop
        // bound; an empty schedule makes atkTimeList[0] throw.
        atkTimeList = new List<float>();
        atkTimeList.AddRange(m_OrgSkillTmList);
        attackCount = 0;
        nextAtkTime = atkTimeList[0];
        m_Reset = true; //这个技能会更新
    }

    public override void DataUpdate(float deltaTime)
    {
        if (m_CD > 0f)
        {
            m_CD -= deltaTime;
            // Sends the remaining cooldown under SKILL_<id> on each frame while it is positive;
            // the final value may dip just below zero.
            SingletonNoMono<MessageCenter>.Instance.Run<float>(m_EvtTag, m_CD);
        }

        if (m_Reset)
        {
            // With three scheduled times, attackCount reaches 3 > 2 on the frame after the last
            // hit, which disarms the schedule.
            if (attackCount > m_OrgSkillTmList.Count - 1)
            {
                m_Reset = false;
                return;
            }
            m_SkillTime += deltaTime;
            // Only one hit per frame, so two times passed in one long frame land on consecutive
            // frames.
            if(m_SkillTime>nextAtkTime)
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

    // 技能计算年伤害，角色前向逻辑查找怪物身上的hp，进行怪插入逻辑
    private void DoCalculateDamage()
    {
        if(LoadMonsterEditor.Instance == null || SingletonNoMono<RoleService>.Instance.GetPlayer() == null)
        {
            return;
        }

        float angle = SingletonNoMono<RoleService>.Instance.GetPlayer().gameObject.transform.localEulerAngles.y;
        bool isLeft;
        // Facing is reduced to two sides from the local yaw: 270 up to 360 or 0 to 91 degrees counts
        // as isLeft.
        if (angle < 360 && angle >= 270 || angle >= 0 && angle <= 91)
        {
            isLeft = true;
        }
        else {
            isLeft = false;
        }

        Collider[] colliders = null;
        if (isLeft)
        {
            // For isLeft the centre sits 3 units toward negative x (minus 3 × Vector3.right),
            // otherwise 3 units toward positive x; half extents (range, 2, 2) give a box twice the
            // range long in x and 4 units in y and z.
            colliders = Physics.OverlapBox(SingletonNoMono<RoleService>.Instance.GetPlayer().gameObject.transform.position - 3* Vector3.right, new Vector3(m_SkillDist, 2, 2), Quaternion.identity, 512);
        }
        else
        {
            colliders = Physics.OverlapBox(SingletonNoMono<RoleService>.Instance.GetPlayer().gameObject.transform.position - 3* Vector3.left, new Vector3(m_SkillDist, 2, 2), Quaternion.identity, 512);
        }
        int i = 0;
        int count = colliders.Length;
        for (i = 0; i < count; i++)
        {
            // Monsters are found through the parent of each overlapping collider, so a monster
            // with two child colliders in the box is damaged twice.
            if (colliders[i].transform.parent != null)
            {
                Monster monster = colliders[i].transform.parent.GetComponent<Monster>();
                if (monster != null)
                    SingletonNoMono<RoleService>.Instance.CalculateDamageValue(monster, m_AtkSkillId, false);
            }

        }

        if (isLeft)
        {
            // Same box again with mask 1024; here the Barrier component must be on the collider's
            // own object.
            colliders = Physics.OverlapBox(SingletonNoMono<RoleService>.Instance.GetPlayer().gameObject.transform.position - 3* Vector3.right, new Vector3(m_SkillDist, 2, 2), Quaternion.identity, 1024);
        }
        else
        {
            colliders = Physics.OverlapBox(SingletonNoMono<RoleService>.Instance.GetPlayer().gameObject.transform.position - 3* Vector3.left, new Vector3(m_SkillDist, 2, 2), Quaternion.identity, 1024);
        }
        count = colliders.Length;
        for (i = 0; i < count; i++)
        {
            if (colliders[i].transform != null)
            {
                Barrier barrier = colliders[i].transform.GetComponent<Barrier>();
                if (barrier != null)
                    SingletonNoMono<RoleService>.Instance.BreakBarriers(barrier);
            }

        }
    }

    // 技能播放结束
    public override void Exit()
    {
        m_CD = 0f;
        m_Reset = false;
    }

    #region 扇形区域计算碰撞
    private void GetEntitiesFrontLine(Matrix4x4 ltwM, Quaternion rotation, Vector3 forward, Vector3 position, float length, Vector3 direction, float width, float offsetX = 0, float offsetY = 0, float angleOffset = 0)
    {
        // 怪物
        List<Monster> monster = LoadMonsterEditor.Instance.GetLstMonster();
        {
            for (int i = 0; i < monster.Count; i++)
            {
                // AABB包围盒的四个点
                float th = 10;
                // Column 3 of ltwM × offset equals ltwM applied to the point (row0.w, row1.w,
                // row2.w, 1), so each corner is a local x/z point mapped through ltwM; th widens
                // both width and length by 10.
                Matrix4x4 offset = new Matrix4x4();
                offset.SetRow(0, new Vector4(0, 0, 0, (width + th) * 0.5f + offsetY));
                offset.SetRow(1, new Vector4(0, 1, 0, 0));
                offset.SetRow(2, new Vector4(0, 0, 0, 0));
                offset.SetRow(3, new Vector4(0, 0, 0, 1));
                Matrix4x4 cornerWorld = ltwM * offset;
                // With width 4, length 6 and zero offsets, the local corners are v0 (7, 0, 0), v1
                // (7, 0, 16), v2 (-7, 0, 16) and v3 (-7, 0, 0) before ltwM is applied.
                Vector3 v0 = new Vector3(cornerWorld.m03, cornerWorld.m13, cornerWorld.m23);
                offset.SetRow(2, new Vector4(0, 0, 0, length + th + offsetX));
                cornerWorld = ltwM * offset;
                Vector3 v1 = new Vector3(cornerWorld.m03, cornerWorld.m13, cornerWorld.m23);
                offset.SetRow(0, new Vector4(0, 0, 0, -(width + th) * 0.5f + offsetY));
                cornerWorld = ltwM * offset;
                Vector3 v2 = new Vector3(cornerWorld.m03, cornerWorld.m13, cornerWorld.m23);
                offset.SetRow(2, new Vector4(0, 0, 0, 0 + offsetX));
                cornerWorld = ltwM * offset;
                Vector3 v3 = new Vector3(cornerWorld.m03, cornerWorld.m13, cornerWorld.m23);

                // 区域
                Vector3 point = monster[i].transform.position;
                if (!InRect(point, v0, v1, v2, v3))
                {
                    continue;
                }
            }
        }

    }

    // 判断是否相交
    private bool CrossPoint(Vector3 v1, Vector3 v2, Vector3 v3, Vector3 v4)
    {
        // Segment intersection on x/z. The four range checks reject segments whose bounding boxes
        // do not overlap; then each segment must have the other's endpoints on opposite sides or
        // touching it, which means the product of signed areas is ≤ 0. y is ignored.
        if (Math.Max(v1.x, v2.x) >= Math.Min(v3.x, v4.x) &&
            Math.Max(v3.x, v4.x) >= Math.Min(v1.x, v2.x) &&
            Math.Max(v1.z, v2.z) >= Math.Min(v3.z, v4.z) &&
            Math.Max(v3.z, v4.z) >= Math.Min(v1.z, v2.z) &&
           mulpti(v1, v2, v3) * mulpti(v1, v2, v4) <= 0 &&
           mulpti(v3, v4, v1) * mulpti(v3, v4, v2) <= 0)
            return true;
        else
            return false;
    }

    //计算叉积(叉乘) ς> ^_^ <) ς叉乘只有在三维向量之间才存在
    private float mulpti(Vector3 ps, Vector3 pe, Vector3 p)
    {
        // Signed area on the x/z plane; for example ps (0,0,0), pe (1,0,0) and p (0,0,1) give 1,
        // and moving p to z = -1 gives -1.
        return (pe.x - ps.x) * (p.z - ps.z) - (p.x - ps.x) * (pe.z - ps.z);
    }

    // 判断直线是否与矩形之间存在交点
    private bool InRect(Vector3 p, Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
    {
        bool isInRect = false;
        int count = 0;
        // Draws a 50-unit segment along +x from p and counts how many of the edges v0–v1, v2–v3
        // and v3–v0 it crosses; a count of exactly one returns true.
        Vector3 p2 = p + new Vector3(50, 0, 0);
        if (CrossPoint(p, p2, v0, v1))
            count++;
        if (CrossPoint(p, p2, v2, v3))
            count++;
        if (CrossPoint(p, p2, v3, v0))
            count++;
        if (count == 1)
            isInRect = true;
        return isInRect;
    }
    #endregion
}
