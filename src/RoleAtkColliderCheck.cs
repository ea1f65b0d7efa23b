using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Records tagged objects entering its trigger; entries are never removed here, so callers clear
/// the lists.
/// </summary>
public class RoleAtkColliderCheck : MonoBehaviour {

	private List<string> m_strCheckName;
	private List<string> m_strCheckTag;


	/// <summary>
	/// The m_lst col object.
	/// 碰撞到的GameObject列表
	/// </summary>
	private List<GameObject> m_lstColObject=new List<GameObject>();

	/// <summary>
	/// The m_lst collider.
	/// 碰撞到的Collider列表
	/// </summary>
	private List<Collider> m_lstCollider=new List<Collider>();

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start () {
	
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update () {
	
	}

	public void SetCheckName(List<string> _checkName)
	{
		m_strCheckName=_checkName;
	}

	public void SetChackTag(List<string> _checkTag)
	{
		m_strCheckTag=_checkTag;
	}

	public List<GameObject> GetColObject()
	{
		// Returns the live list, not a copy.
		return m_lstColObject;
	}

	public List<Collider> GetCollider()
	{
		return m_lstCollider;
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		// Only tags filter; with no tag list set nothing is recorded. Both lists grow together,
		// one entry per GameObject.
		if (m_strCheckTag != null)
		{
			for (int i = 0; i < m_strCheckTag.Count; i++)
			{
				if (other.transform.tag.Equals(m_strCheckTag[i]) &&
					!m_lstColObject.Contains(other.transform.gameObject))
				{
					m_lstColObject.Add(other.transform.gameObject);
					m_lstCollider.Add(other);
				}
			}
		}
	}
	
	/// <summary>
	/// Raises the trigger stay event.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
	}
	
	/// <summary>
	/// Raises the trigger exit event.
	/// </summary>
	private void OnTriggerExit(Collider other)
	{
	}
}
