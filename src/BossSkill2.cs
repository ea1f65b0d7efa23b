/*
 * Plain animated attack: it plays its animation, enables the hit collider from m_fAtkFrame, and
 * reports done when the animation ends or stops.
 */
using UnityEngine;

public class BossSkill2 : BossSkillStorage
{

    protected override void Init()
    {
        base.Init();
        // Uses the boss's sphere collider unless one was already assigned.
        if (useColliderCheck == null)
        {
            useColliderCheck = bossMonster.atkColliderSphere;
        }
    }

    public override void StartAtk()
    {
        base.StartAtk();
        bossMonster.animation.Play(animName);
    }

    public override bool Logic()
    {
        base.Logic();
        return TriggerAtkColLogic();
    }

    private bool TriggerAtkColLogic()
    {
        if (m_bIsStarAtk)
        {
            if (bossMonster.GetCurFrame(animName) >= m_fAtkFrame)
            {
                ActiveSkillCollider(true);
            }
            else
            {
                ActiveSkillCollider(false);
            }

            if (bossMonster.CheckAnimComplete(animName) || bossMonster.animation.IsPlaying(animName) == false)
            {
                m_bIsStarAtk = false;
                return true;
            }
        }
        return false;
    }
}
