/*
 * Gives a Monster a basic attack: it falls back to the monster's atkColliderBox, plays animName on
 * StartAtk, and each Logic call turns the hit collider on from m_fAtkFrame onward and returns true
 * once the animation ends.
 */
using UnityEngine;

public class MonsterAtkType : BossSkillBase
{
	private Monster monster;
	public MonsterAtkType()
	{
	}

	protected override void Init ()
	{
		base.Init ();

		this.monster = this.GetComponent<Monster>();

		if(useColliderCheck == null)
		{
			this.useColliderCheck = monster.atkColliderBox;
		}
	}


	public override void StartAtk ()
	{
		base.StartAtk ();
		monster.animation.Play(animName);
	}




	public override bool Logic ()
	{
		base.Logic ();
		return TriggerAtkColLogic();
	}




	/// <summary>
	/// 普通攻击触发碰撞逻辑
	/// </summary>
	private bool TriggerAtkColLogic()
	{
		if(m_bIsStarAtk)
		{
			// Before the attack frame the collider is kept off, so hits only register late in the
			// swing.
			if(monster.GetCurFrame(animName)>=m_fAtkFrame)
			{
				ActiveSkillCollider(true);
			}
			else
			{
				ActiveSkillCollider(false);
			}
			if(monster.CheckAnimComplete(animName)||!monster.animation.IsPlaying(animName))
			{
				m_bIsStarAtk=false;
				return true;
			}
		}
		return false;
	}

}
