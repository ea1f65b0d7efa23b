/*
 * Keeps a role's current and maximum HP; the constructor and SetMaxHp both refill current HP to
 * the new maximum.
 */
using UnityEngine;

public class RoleBlood
{
    private float m_fCurHp;
    private float m_fMaxHp;
    public RoleBlood(float _maxHp)
    {
        m_fMaxHp = _maxHp;
        m_fCurHp = m_fMaxHp;
    }

    public void SetMaxHp(float _maxHp)
    {
        m_fMaxHp = _maxHp;
        m_fCurHp = m_fMaxHp;
    }

    public void SubHp(float _subHp)
    {
        m_fCurHp -= _subHp;
        // Clamps at zero, so 10 HP minus 15 leaves 0; a negative amount raises HP with no cap at
        // the maximum.
        if (m_fCurHp <= 0)
        {
            m_fCurHp = 0f;
        }
    }

    public float GetHp()
    {
        return m_fCurHp;
    }

    public float GetMaxHp()
    {
        return m_fMaxHp;
    }

}
