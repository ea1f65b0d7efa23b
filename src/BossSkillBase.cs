/*
 * Common base for boss skills. Inspector fields give the animation, damage and active frame, and
 * settable properties carry effect ids, strike type and collider shape. Start calls the virtual
 * Init, and StartAtk marks the attack as running and reshapes the collider.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossSkillBase : MonoBehaviour
{
    public string animName = "Skill";
    public float m_fAtk;
    public float m_fAtkFrame;

    /// <summary>
    /// Set by StartAtk; subclasses clear it when their animation ends.
    /// </summary>
    protected bool m_bIsStarAtk;
    public int m_iEffId
    {
        get;
        set;
    }

    public int m_iStrikeType
    {
        get;
        set;
    }

    public int m_iHitEffectId
    {
        get;
        set;
    }

    public RoleAtkColliderCheck useColliderCheck
    {
        get;
        set;
    }

    public byte m_bColliderType
    {
        get;
        set;
    }

    public List<float> m_lstColPos
    {
        get;
        set;
    }

    public List<float> m_lstColSize
    {
        get;
        set;
    }

    void Start()
    {
        Init();
    }

    protected virtual void Init() { }

    public virtual void StartAtk()
    {
        m_bIsStarAtk = true;
        // Box types 0 and 1 read three position and three size values, and sphere type 2 reads one
        // size value as the radius; any other type leaves the collider as it is.
        if (m_lstColPos != null)
        {
            switch (m_bColliderType)
            {
                case 0:
                case 1:
                    SetColliderBoxSize(new Vector3(m_lstColPos[0], m_lstColPos[1], m_lstColPos[2]), new Vector3(m_lstColSize[0], m_lstColSize[1], m_lstColSize[2]));
                    break;
                case 2:
                    SetColliderSphereSize(new Vector3(m_lstColPos[0], m_lstColPos[1], m_lstColPos[2]), m_lstColSize[0]);
                    break;
            }
        }
    }

    public virtual bool Logic()
    {
        return false;
    }

    public void ActiveSkillCollider(bool _active)
    {
        // Toggles the whole collider GameObject, and does nothing when no collider is set.
        if (useColliderCheck != null)
        {
            useColliderCheck.gameObject.SetActive(_active);
        }
    }

    private void SetColliderSphereSize(Vector3 _center, float _radius)
    {
        // The collider object must carry a SphereCollider; GetComponent returns null otherwise.
        SphereCollider col = useColliderCheck.GetComponent<SphereCollider>();
        col.center = _center;
        col.radius = _radius;
    }

    private void SetColliderBoxSize(Vector3 _center,Vector3 _size)
    {
        BoxCollider col = useColliderCheck.GetComponent<BoxCollider>();
        col.center = _center;
        col.size = _size;
    }
}
