/*
 * Runs a boss's attack cycle. The boss walks a list of skill names in a fixed rotation and hands
 * each name to the BossSkillBase component whose animName matches it. Start builds that
 * name-to-skill dictionary and copies the boss's HP into the level data. On each call,
 * AIAttackLogic waits out a random cooldown, starts the current skill, polls its Logic until it
 * reports done, then advances the rotation and sends the boss back to Trace if the player is out
 * of range. AtkColDispose applies at most one strike per attack from the sphere or box contacts;
 * the m_bIsOnlyAtkStrike flag guards this, and ResetOnlyStrike re-arms it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BossMonster : Monster
{

    /// <summary>
    /// Rotation of skill names. Every entry must be a key of m_DicBossSkillBase, or the dictionary
    /// lookups below throw.
    /// </summary>
    List<string> m_lstAtkOrder;
    /// <summary>
    /// Position in m_lstAtkOrder; it wraps to 0 after the last entry.
    /// </summary>
    int m_iAtkOrderIndex;
    /// <summary>
    /// Configured attack distance, saved so the default case can restore it after Skill1 or Skill2
    /// shrink m_fAtkDis to 3.
    /// </summary>
    float m_fTempAtkDis;

    /// <summary>
    /// Keyed by animName. Add throws on a duplicate, so two skill components sharing an animName
    /// make Start fail.
    /// </summary>
    Dictionary<string, BossSkillBase> m_DicBossSkillBase = new Dictionary<string, BossSkillBase>();

    void Start()
    {
        // The default rotation is used only when SetAtkOrder did not supply a list before Start.
        if (m_lstAtkOrder == null)
        {
            m_lstAtkOrder = new List<string>() { "Attack1", "Skill1", "Skill2","Attack2" };
        }
        SetAIState(AIState.Idle);
        m_fTraceDis = 100;
        m_fPatrolDis = 4;
        m_fTempAtkDis = m_fAtkDis;

        // Cooldown is drawn from 0.8 to 2 and re-rolled each time an attack starts.
        m_fAtkFrequency = UnityEngine.Random.Range(0.8f, 2f);
        for(int i = 0; i < m_lstMonsterAtk.Count; ++i)
        {
            m_DicBossSkillBase.Add(m_lstMonsterAtk[i].animName, m_lstMonsterAtk[i]);
        }
        // The level data is read, given the boss's current and max HP, and stored back.
        DynamicLevelData data = DataCenter.Instance.Get_LevelData();
        data.pBossCurHp = roleBlood.GetHp();
        data.pBossMaxHp = roleBlood.GetMaxHp();
        DataCenter.Instance.Set_LevelData(data);
    }

    public void SetAtkOrder(List<string> _lstAtkOrder)
    {
        // m_iAtkOrderIndex is kept, so the new list must have more entries than the current index.
        m_lstAtkOrder = _lstAtkOrder;
    }
    public override void AIAttackLogic()
    {
		// No attack logic runs while the player is dead.
		if(SingletonNoMono<RoleService>.Instance.GetPlayer() != null)
		{
			if (SingletonNoMono<RoleService>.Instance.GetPlayer().behaviour == BehaviourType.DEATH)
			{
				return;
			}
		}
        if (base.IsBehaviourDeath())
        {
            return;
        }
        // Start phase: it runs once per cooldown and leaves the polling below to finish the
        // attack.
        if (m_fAtkFrequencyTime >= m_fAtkFrequency)
        {
            CorrectLootAtDir();
            m_fAtkFrequencyTime = 0;


            m_bIsOnlyAtkStrike = true;
            m_bIsStartAtk = true;
            m_fAtkFrequency = UnityEngine.Random.Range(0.8f, 2f);
            // Example: with the default order and index 1, this is "Skill1", which spawns the
            // warning effect 0.02 above the effect anchor and sets m_bIsPlaySkill1.
            string curSkillName = m_lstAtkOrder[m_iAtkOrderIndex];
            switch(curSkillName)
            {
                case "Skill1":
                    if(m_MonsterData.model == 105)
                    {
                        CreateEff(EffectNameDef.WARNING_EFFECT2, m_TranAtkEffect, new Vector3(0, 0.02f, 0));
                    }
                    else
                    {
                        CreateEff(EffectNameDef.WARNING_EFFECT, m_TranAtkEffect, new Vector3(0, 0.02f, 0));
                    }
                    break;
                case "Skill2":
                    // Skill2 requires the boss to be within 3 units.
                    m_fAtkDis = 3;
                    CreateEff(EffectNameDef.WARNING_EFFECT, m_TranAtkEffect, new Vector3(0, 0.02f, 0));
                    break;
                default:
                    // "Attack1", "Attack2" and any other name play the attack sound and restore
                    // the saved distance.
                    MonsterAudioManger.Instance.PlayAudio(AudioNameDef.ATTACK4,true);
                    m_fAtkDis = m_fTempAtkDis;
                    break;
            }
            if(curSkillName == "Skill1")
            {
                m_bIsPlaySkill1 = true;
            }
            m_DicBossSkillBase[curSkillName].StartAtk();
            CreateEff(m_DicBossSkillBase[curSkillName].m_iEffId, m_TranAtkEffect);
        }

        // Polled on every call, including the start frame; it returns true once the skill's
        // animation is done.
        if (m_DicBossSkillBase[m_lstAtkOrder[m_iAtkOrderIndex]].Logic())
        {
            if (m_bIsAtkCompleteRemoveEff)
            {
                DestoryEff(m_DicBossSkillBase[m_lstAtkOrder[m_iAtkOrderIndex]].m_iEffId);
            }
            animation.Play(ANIM_IDLE);
            m_bIsStartAtk = false;
            ActiveAtkCollider(false);
            if(atkColliderSphere != null)
            {
                atkColliderSphere.GetColObject().Clear();
            }

            if (atkColliderBox != null)
            {
                atkColliderBox.GetColObject().Clear();
            }
            m_bIsOnlyAtkStrike = false;
            // Wraps: with four entries, index 3 becomes 4 and then 0.
            m_iAtkOrderIndex++;
            if (m_iAtkOrderIndex >= m_lstAtkOrder.Count)
            {
                m_iAtkOrderIndex = 0;
            }
            // Sets the distance for the next skill ahead of time, so the range check below already
            // uses it.
            switch (m_lstAtkOrder[m_iAtkOrderIndex])
            {
                case "Skill1":
                case "Skill2":
                    m_fAtkDis = 3;
                    break;
                default:
                    m_fAtkDis = m_fTempAtkDis;
                    break;
            }
        }

        // The distance check is only made while the idle animation plays, that is between attacks,
        // so an attack in progress is never cut off by range.
        if (Vector3.Distance(transform.position, GetTargetPlayerPos()) > m_fAtkDis 
            && ChackAnimPlaying(ANIM_IDLE))
        {
            SetAIState(AIState.Trace);
            m_bIsStartAtk = false;
            ActiveAtkCollider(false);
        }
    }

    bool m_bIsPlaySkill1;

    /// <summary>
    /// Damage goes to the player only while m_bIsOnlyAtkStrike is armed, using the current skill's
    /// damage truncated to int, its strike type and its hit effect. The first collider with any
    /// contacts clears its list and disarms the flag, so the box cannot strike again in the same
    /// pass.
    /// </summary>
    protected override void AtkColDispose()
    {
        if (SingletonNoMono<RoleService>.Instance.GetPlayer() != null)
        {
            if (m_bIsOnlyAtkStrike)
            {
                BossSkillBase bossSkill = m_DicBossSkillBase[m_lstAtkOrder[m_iAtkOrderIndex]];
                if(atkColliderSphere != null)
                {
                    for (int i = 0; i < atkColliderSphere.GetColObject().Count; ++i)
                    {
                        if (atkColliderSphere.GetColObject()[i].gameObject == SingletonNoMono<RoleService>.Instance.GetPlayer().gameObject)
                        {
                            // Hit side comes from yaw: 90 degrees gives 0 and 270 gives 1.
                            int iHitAngle = transform.localEulerAngles.y <= 180 ? 0 : 1;
                            SingletonNoMono<RoleService>.Instance.GetPlayer().Strike((int)bossSkill.m_fAtk, bossSkill.m_iStrikeType, iHitAngle, true);
                            CreateEff(bossSkill.m_iHitEffectId, null, SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position + new Vector3(0, 0.5f, 0));
                        }
                    }
                    // Any contact, player or not, clears the list and spends the strike.
                    if (atkColliderSphere.GetColObject().Count > 0)
                    {
                        atkColliderSphere.GetColObject().Clear();
                        m_bIsOnlyAtkStrike = false;
                    }
                }
                
                if(atkColliderBox != null)
                {
                    for (int i = 0; i < atkColliderBox.GetColObject().Count; ++i)
                    {
                        // Not again when the sphere's contact already used up this strike.
                        if (m_bIsOnlyAtkStrike && atkColliderBox.GetColObject()[i].gameObject == SingletonNoMono<RoleService>.Instance.GetPlayer().gameObject)
                        {
                            int iHitAngle = transform.localEulerAngles.y <= 180 ? 0 : 1;
                            SingletonNoMono<RoleService>.Instance.GetPlayer().Strike((int)bossSkill.m_fAtk, bossSkill.m_iStrikeType, iHitAngle, true);
                            CreateEff(bossSkill.m_iHitEffectId, null, SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position + new Vector3(0, 0.5f, 0));
                        }
                    }
                    // Same rule as the sphere: any recorded contact spends the strike.
                    if (atkColliderBox.GetColObject().Count > 0)
                    {
                        atkColliderBox.GetColObject().Clear();
                        m_bIsOnlyAtkStrike = false;
                    }
                }
            }
        }
    }

    private IEnumerator EnabledCharacterController()
    {
        // Clears the Skill1 flag and pauses 0.2 seconds only when the flag was set; otherwise it
        // ends at once.
        if(m_bIsPlaySkill1)
        {
            m_bIsPlaySkill1 = false;
            yield return new WaitForSeconds(0.2f);
        }
    }

    public override void MoveAnim()
    {
        animation.CrossFade(ANIM_WALK);
    }

	public void ResetOnlyStrike()
	{
		// Lets a repeating skill land one more strike per repeat.
		m_bIsOnlyAtkStrike = true;
	}
}
