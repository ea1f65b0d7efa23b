/*
 * Picks a few patrolling monsters, switches them to Idle and remembers them by their index in
 * LoadMonsterEditor's monster list. RandTriggerAI tops this set up to at most m_iAtkMaxCount, or
 * fewer when there are fewer monsters. Check drops indices whose monster has died so that later
 * calls can pick replacements.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterAIManage
{
	/// <summary>
	/// Upper bound on how many monsters are tracked at once.
	/// </summary>
	int m_iAtkMaxCount=2;
	/// <summary>
	/// Indices into GetLstOnlyMonster(), so they point at the right monsters only while that list
	/// keeps its order.
	/// </summary>
	List<int> m_lstRandId = new List<int>();
	public MonsterAIManage()
	{
	}

	public void Check()
	{
		// Dead indices are gathered first and removed afterwards, because removing inside the
		// index loop would skip the entry that follows each removal.
		List<int> lstDel=new List<int>();
		for(int i=0;i<m_lstRandId.Count;i++)
		{
			if(LoadMonsterEditor.Instance.GetLstOnlyMonster()[m_lstRandId[i]].IsBehaviourDeath())
			{
				lstDel.Add(m_lstRandId[i]);
			}
		}

		for(int i=0;i<lstDel.Count;i++)
		{
			if(m_lstRandId.Contains(lstDel[i]))
			{
				m_lstRandId.Remove(lstDel[i]);
			}
		}
	}
	
	public void RandTriggerAI()
	{
		int iMaxCount=m_iAtkMaxCount;
		if(LoadMonsterEditor.Instance.GetLstOnlyMonster().Count<m_iAtkMaxCount)
		{
			iMaxCount=LoadMonsterEditor.Instance.GetLstOnlyMonster().Count;
		}

		if(m_lstRandId.Count>=iMaxCount)return;
		// Example: cap 2, five monsters, one already tracked: count = 1.
		int count=iMaxCount-m_lstRandId.Count;
		Vector3 playerPos = SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position;

		int iCount=0;
		List<int> lstRand=new List<int>();
		// Every draw counts as an attempt, including rejected ones, so the loop runs exactly count
		// times and may add fewer monsters than count, or none.
		while (iCount<count) {
			int rand=UnityEngine.Random.Range(0,LoadMonsterEditor.Instance.GetLstOnlyMonster().Count);
			if(LoadMonsterEditor.Instance.GetLstOnlyMonster()[rand].IsBehaviourDeath())
			{
				iCount++;
				continue;
			}
			if(LoadMonsterEditor.Instance.GetLstOnlyMonster()[rand].mCurAIState!=Monster.AIState.Patrol)
			{
				iCount++;
				continue;
			}
			if(lstRand.Contains(rand))
			{
				iCount++;
				continue;
			}
			iCount++;
			
			lstRand.Add(rand);
		}
		
		for(int i=0;i<lstRand.Count;i++)
		{
			m_lstRandId.Add(lstRand[i]);
			LoadMonsterEditor.Instance.GetLstOnlyMonster()[lstRand[i]].SetAIState(Monster.AIState.Idle);
		}
	}
}
