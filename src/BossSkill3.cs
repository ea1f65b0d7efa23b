/*
 * Repeated attack that plays its animation m_iJumpCount times. Each repeat restarts the animation,
 * reshapes the collider, re-arms the boss's single strike, spawns effects and turns the boss to a
 * random yaw. Logic returns true only after the last repeat ends.
 */
using UnityEngine;

public class BossSkill3 : BossSkillStorage
{

    enum SkillState
    {
        Wait,
        Jump,
        Down,
        CheckPos,
        WaitJump,
    }

    SkillState curSkillState;
    float m_fCurUpSpeed;

    public int m_iJumpFrame = 17;
    public int m_iJumpEndFrame = 28;
    public int m_iDownEndFrame = 33;

    private int m_iCurJumpCount;
    private int m_iJumpCount = 3;
    public float m_fUpSpeed = 0.2f;
    public float m_fUpAttenuationSpeed = 0.01f;

    protected override void Init()
    {
        base.Init();
        if (useColliderCheck == null)
        {
            useColliderCheck = bossMonster.atkColliderSphere;
        }
        SetSkillState(SkillState.Wait);
        m_fCurUpSpeed = m_fUpSpeed;
    }

    public override void StartAtk()
    {
        base.StartAtk();
        bossMonster.animation.Play(animName);
        SetSkillState(SkillState.CheckPos);
        m_fCurUpSpeed = m_fUpSpeed;
        m_iCurJumpCount = 0;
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
            int iCurFrame = bossMonster.GetCurFrame(animName);
            // From frame 90 to 106 the boss is pushed 0.05 along its facing on each call.
            if(iCurFrame>=90 && iCurFrame <=106)
            {
                bossMonster.characterController.Move(bossMonster.characterController.transform.rotation*new Vector3(0, 0, 0.05f));
            }
            // With no else branch, the collider stays on once reached until a repeat turns it off.
            if (iCurFrame >= m_fAtkFrame)
            {
                ActiveSkillCollider(true);
            }
            
            if(bossMonster.CheckAnimComplete(animName) || bossMonster.animation.IsPlaying(animName) == false)
            {
                // With m_iJumpCount at 3, the first two completions restart the attack and the
                // third one finishes it.
                ++m_iCurJumpCount;
                if(m_iCurJumpCount>= m_iJumpCount)
                {
                    m_bIsStarAtk = false;
                    return true;
                }
                bossMonster.animation.Stop();
                bossMonster.animation.Play(animName);
                SetSkillState(SkillState.CheckPos);
                m_fCurUpSpeed = m_fUpSpeed;
                // Sets m_bIsStarAtk again and reapplies the collider shape for the new repeat.
                base.StartAtk();
                ActiveSkillCollider(false);
                bossMonster.ResetOnlyStrike();
                bossMonster.CreateEff(106211, bossMonster.m_TranAtkEffect, Vector3.zero);
                bossMonster.CreateEff(EffectNameDef.WARNING_EFFECT, bossMonster.m_TranAtkEffect, new Vector3(0, 0.02f, 0));
                // The integer Range gives a yaw from 0 to 359 degrees.
                bossMonster.transform.eulerAngles=new Vector3(0,UnityEngine.Random.Range(0,360),0);
            }
        }
        return false;
    }

    void SetSkillState(SkillState _state)
    {
        curSkillState = _state;
    }
}
