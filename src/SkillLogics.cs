/*
 * Shared state for timed skills: cooldown, active-cast flag, behaviour countdown, event tag and
 * hit offsets. IsSkilling is true while behaviour time remains.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillLogics : AtkLogics
{
    protected float m_CD;
    protected bool m_Reset;
    protected float m_BehaviorTime;
    protected string m_EvtTag;

    protected List<float> m_OrgSkillTmList;

    public SkillLogics(Role role) : base(role)
    {
    }

    public bool IsSkilling()
    {
        return m_BehaviorTime > 0f;
    }
}
