/*
 * Runs the third basic attack. ResetCd takes slot 2 of the level's skill list and that skill's
 * range, and DataUpdate makes one hit once its timer passes 0.3 seconds. Unlike the first two
 * attacks, this hit uses physics box queries beside the player, found through RoleService rather
 * than m_Role, instead of distance and angle checks; m_SkillAngle only feeds the DrawSector call.
 * Monsters are found through the parent of each overlapping collider, barriers through the
 * collider itself.
 */
using UnityEngine;

/// <summary>
/// 基础普攻逻辑
/// </summary>
public class Atk3Logics : AtkLogics
{
    private float m_SkillTime; //技能时间
    private float m_DelayTime; //延迟时间
    private bool m_Reset;    //技能运行开始
    private float m_SkillDist;
    public float m_SkillAngle = 120;    // 技能最大角度


    public Atk3Logics(Role role) : base(role)
    {

    }

    public override void ResetCd()
    {
        base.ResetCd();
        m_AtkSkillId = DataCenter.Instance.Get_LevelData().pAtkSkillList[2];    // 技能id
        m_SkillDist = SkillData.GetSkillDataDic()[m_AtkSkillId].atkSkillDist;   // 技能距离
        m_SkillTime = 0;
        m_DelayTime = 0.3f; // 伤害计算的延时时间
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

        // Called on every frame, including after the hit has been dealt, with the range and the
        // 120 degree angle.
        GameUtil.DrawSector(m_Role.transform, m_SkillDist, m_SkillAngle, Color.black);
    }

    // 两个技能不发生攻击动作，直接打到伤害
    private void DoCalculateDamage()
    {
        float eulerAngleY = SingletonNoMono<RoleService>.Instance.GetPlayer().gameObject.transform.localEulerAngles.y;
        bool isLeft;
        // Facing is reduced to two sides from the local yaw: 270 up to 360 or 0 to 91 degrees counts
        // as isLeft.
        if (eulerAngleY < 360 && eulerAngleY >= 270 || eulerAngleY >= 0 && eulerAngleY <= 91)
        {
            isLeft = true;
        }
        else {
            isLeft = false;
        }

        Collider[] colliders = null;
        // For isLeft the box centre moves one unit toward negative x (minus Vector3.right);
        // otherwise subtracting Vector3.left moves it one unit toward positive x.
        if(isLeft)
        {
            // Half extents (m_SkillDist, 8, 8) with Quaternion.identity give a world-aligned box
            // twice the range long in x; for range 5 it spans from centre minus 5 to centre plus
            // 5.
            colliders = Physics.OverlapBox(SingletonNoMono<RoleService>.Instance.GetPlayer().gameObject.transform.position - Vector3.right,new Vector3(m_SkillDist,8,8),Quaternion.identity,512);
        }
        else {
            colliders = Physics.OverlapBox(SingletonNoMono<RoleService>.Instance.GetPlayer().gameObject.transform.position - Vector3.left, new Vector3(m_SkillDist, 8, 8) , Quaternion.identity, 512);
        }
        int i = 0;
        int count = colliders.Length;
        for (i = 0; i<count;i++)
        {
            // A monster with two child colliders inside the box is found twice and so damaged
            // twice.
            if(colliders[i].transform.parent!=null)
            {
                Monster monster = colliders[i].transform.parent.GetComponent<Monster>();
                if(monster!=null)
                    SingletonNoMono<RoleService>.Instance.CalculateDamageValue(monster, m_AtkSkillId, false);
            }

        }

        if (isLeft)
        {
            // The barrier query uses a thinner box, half extents 2 in y and 4 in z, and layer mask
            // 1024 instead of 512.
            colliders = Physics.OverlapBox(SingletonNoMono<RoleService>.Instance.GetPlayer().gameObject.transform.position - Vector3.right, new Vector3(m_SkillDist,2,4), Quaternion.identity,1024);
        }
        else
        {
            colliders = Physics.OverlapBox(SingletonNoMono<RoleService>.Instance.GetPlayer().gameObject.transform.position - Vector3.left, new Vector3(m_SkillDist, 2, 4), Quaternion.identity, 1024);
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
    }
}
