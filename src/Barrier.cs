/*
 * A destructible obstacle, either a box or a treasure box, that takes its hit points from the
 * monster data passed to SetData. SubHp lowers hp, and the first time hp reaches zero or below,
 * Die runs once. Die resumes the frozen animator or plays the legacy animation, spawns a death
 * effect and drops every award prop, twice when the player's double-drop flag is set. It then
 * registers the barrier as destroyed with LoadMonsterEditor. A box deletes itself when its
 * animation ends; a treasure box loses its collider and hands cleanup to a DestroyMyObject
 * component.
 */
using UnityEngine;
using System.Collections;

public class Barrier : MonoBehaviour {
    public enum Type
    {
        Box = 0,
        TreasureBox = 1
    }
    private float m_fMaxHp;
    private float m_fHp;
    private MonsterData barrierData;

    public Animator animator;
    public Animation animation;
    public Type curType = new Type();
    private bool m_bIsDie;

    void Start () {
        if (animator != null) {
            // Speed 0 holds the animator on its first frame until Die sets the speed back to 1.
            animator.speed = 0;
        }
	}
	
	void Update () {
	
	}
    /// <summary>
    /// Resets hp to full. Call it before any hit, because Die reads this data's award list.
    /// </summary>
    public void SetData(MonsterData _data) {
        barrierData = _data;
        m_fMaxHp = barrierData.hp;
        m_fHp = m_fMaxHp;
    }
    public MonsterData GetBarrierData() {
        return barrierData;
    }

    public void SubHp(float _subHp) {
        if (m_bIsDie) {
            return;
        }
        m_fHp -= _subHp;
        // m_bIsDie is set before Die runs, so later hits return at once and Die runs only once.
        // Example: hp 10, a hit of 4 leaves 6, then a hit of 7 leaves -1 and the barrier dies.
        if (m_fHp <= 0) {
            m_bIsDie = true;
            Die();
        }
    }

    private void Die() {
        if (animator != null)
        {
            animator.speed = 1;
        }
        if(animation != null) {
            animation.Play();
        }
        string strEffect = string.Empty;
        if (curType == Type.Box) {
            strEffect = EffectNameDef.BARRIER_BOX_DEATH_EFFECT;
        }
        else {
            strEffect = EffectNameDef.BARRIER_TREASUREBOX_EFFECT;
        }

        Transform tsEffect = SingletonNoMono<EffectManager>.Instance.PlayEffect(transform, strEffect);
        // Detaching the effect lets it outlive the barrier object that is about to be destroyed.
        tsEffect.transform.parent = null;

        foreach (int item in barrierData.lstAwardId) {
            LoadMonsterEditor.Instance.CreateProp(item, transform.position);          
        }
        // Example: an award list of [3, 5] creates four props when the flag is set.
        if (DataCenter.Instance.Get_PlayerData().pDropDouble)
        {
            //翻倍掉落两次
            foreach (int item in barrierData.lstAwardId)
            {
                LoadMonsterEditor.Instance.CreateProp(item, transform.position);
            }
        }

        if (curType == Type.Box) {
            StartCoroutine(DestroyMy());
        } else {
            // The treasure box stays in the scene for a while, so its collider is switched off;
            // the callback clears the death effect by its object name.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.AddComponent<DestroyMyObject>().SetData(4, delegate(GameObject _obj) {
                SingletonNoMono<EffectManager>.Instance.ClearEffect(tsEffect.name);
            });
           
        }
        LoadMonsterEditor.Instance.AddDestoryBarrier(this);
    }

    /// <summary>
    /// Checks once per frame. With an animator, the box is destroyed once layer 0 reaches 95% of
    /// its current state.
    /// </summary>
    IEnumerator DestroyMy() {
        while (true) {
            yield return 0;
            // A box without an animator waits for its legacy animation to end.
            if (animator != null ? animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f : animation == null || !animation.isPlaying) {
                GameObject.Destroy(this.gameObject);
                break;
            }
        }
    }
}
