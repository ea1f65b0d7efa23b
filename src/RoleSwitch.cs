using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows one hero model of the menus under this object. Models are the battle prefabs
/// "Prefabs/Characters/{roleId}", made on first showing and kept; the others are hidden.
/// </summary>
public class RoleSwitch : MonoBehaviour
{
    private const string CHARACTER_PATH = "Prefabs/Characters/";

    private Dictionary<int, GameObject> m_dicRole = new Dictionary<int, GameObject>();
    private GameObject m_CurRole;

    public void ShowRoleByIndex(int index)
    {
        GameObject role;
        if (!m_dicRole.TryGetValue(index, out role) || role == null)
        {
            role = ObjectUtil.CreateGameObject(CHARACTER_PATH + RoleShowCenter.Instance.roleList[index].key, transform);
            if (role == null)
            {
                return;
            }
            // Effects of the hero go under its Eff node.
            if (role.transform.Find("Eff") == null)
            {
                GameObject eff = new GameObject("Eff");
                eff.transform.SetParent(role.transform, false);
            }
            m_dicRole[index] = role;
        }

        foreach (KeyValuePair<int, GameObject> item in m_dicRole)
        {
            if (item.Value != null)
            {
                item.Value.SetActive(item.Key == index);
            }
        }
        m_CurRole = role;
    }

    public GameObject GetRoleGameObject()
    {
        return m_CurRole;
    }
}
