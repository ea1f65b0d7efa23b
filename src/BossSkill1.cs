/*
 * Dash skill run as a small state machine. StartAtk faces the boss at the target and plays the
 * animation. Once the animation reaches m_iImpactFrame, the boss moves at m_fImpactSpeed for
 * m_fImpactTime seconds and then slows by 0.02 per call down to zero. The hit collider is enabled
 * from m_fAtkFrame on, and Logic returns true when the animation ends or stops.
 */
using UnityEngine;

public class BossSkill1 : BossSkillStorage
{

    /// <summary>
    /// A run passes CheckPos, WaitMove, Move and SubSpeed, then settles in Wait.
    /// </summary>
    enum SkillState
    {
        CheckPos,
        Move,
        Wait,
        WaitMove,
        SubSpeed,
    }
    /// <summary>
    /// Frame at which the dash starts. m_iEndImpactFrame below is the frame at which the animation
    /// freezes while the boss keeps moving.
    /// </summary>
    public int m_iImpactFrame;
    public int m_iEndImpactFrame;
    public float m_fImpactTime;
    private float m_fCurImpactTime;

    SkillState curSkillState;

    public float m_fImpactSpeed = 0.03f;
    private float m_fCurImpactSpeed;
    Transform m_AtkTarget;

    protected override void Init()
    {
        base.Init();
        m_fCurImpactSpeed = m_fImpactSpeed;
        m_fCurImpactTime = 0f;
        SetSkillState(SkillState.Wait);
        // An assigned collider is kept; otherwise the boss's box collider is used.
        if (useColliderCheck == null)
        {
            useColliderCheck = bossMonster.atkColliderBox;
        }
    }

    public override void StartAtk()
    {
        base.StartAtk();
        // Setting CheckPos here makes the next Logic call turn the boss toward the player.
        StartSkill(bossMonster.targetPlayer);
        bossMonster.animation.Play(animName);
    }

    public override bool Logic()
    {
        base.Logic();
        return SkillLogic();
    }

    private bool SkillLogic()
    {
        if (m_bIsStarAtk)
        {
            switch (curSkillState)
            {
                case SkillState.Wait:
                    break;
                case SkillState.CheckPos:
                    bossMonster.CorrectLootAtDir();
                    SetSkillState(SkillState.WaitMove);
                    break;
                case SkillState.Move:
                    bossMonster.CharacterMove(m_fCurImpactSpeed);
                    // Freezing holds the pose. SubSpeed later sets the speed back to 1 so the
                    // animation can finish and Logic can report completion.
                    if (bossMonster.GetCurFrame(animName) >= m_iEndImpactFrame)
                    {
                        bossMonster.animation[animName].speed = 0;
                    }
                    m_fCurImpactTime += Time.deltaTime;
                    if (m_fCurImpactTime >= m_fImpactTime)
                    {
                        m_fCurImpactTime = 0;
                        SetSkillState(SkillState.SubSpeed);
                    }
                    break;
                case SkillState.SubSpeed:
                    bossMonster.CharacterMove(m_fCurImpactSpeed);
                    // Example with speed 0.03: the first call moves 0.03, leaving 0.01; the next
                    // moves 0.01, leaving -0.01, which resets the speed and ends the dash.
                    m_fCurImpactSpeed -= 0.02f;
                    if (m_fCurImpactSpeed <= 0)
                    {
                        m_fCurImpactSpeed = m_fImpactSpeed;
                        bossMonster.animation[animName].speed = 1;
                        SetSkillState(SkillState.Wait);
                    }
                    break;
                case SkillState.WaitMove:
                    if (bossMonster.GetCurFrame(animName) >= m_iImpactFrame)
                    {
                        SetSkillState(SkillState.Move);
                    }
                    break;
            }

            // The collider is on from m_fAtkFrame onward and off before it.
            if (bossMonster.GetCurFrame(animName) >= m_fAtkFrame)
            {
                ActiveSkillCollider(true);
            }
            else
            {
                ActiveSkillCollider(false);
            }

            // Also ends if the animation was stopped elsewhere.
            if (bossMonster.CheckAnimComplete(animName) || bossMonster.animation.IsPlaying(animName) == false)
            {
                m_bIsStarAtk = false;
                return true;
            }
        }
        return false;
    }

    void SetSkillState(SkillState _state)
    {
        curSkillState = _state;
    }

    void StartSkill(Transform _target)
    {
        m_AtkTarget = _target;
        SetSkillState(SkillState.CheckPos);
    }
}
