using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The hero shown in the menus, shared by MainPanel, RolePanel and RoleInfoPanel. roleList index =
/// RoleInfo.id = index into PlayerData.pRoleLv; the rows are in DataBase/RoleShowData. Sprite
/// names are looked up under "UITextrues/" and effects under "Prefabs/DLEffects/" by the panels.
/// </summary>
public class RoleShowCenter : Singleton<RoleShowCenter>
{
    public class RoleInfo
    {
        public int id;
        public string key;          // role id, e.g. "1101"
        public string nameSrc;      // name sprite of MainPanel
        public string descSrc;      // description sprite of MainPanel
        public string nameSrc2;     // name sprite of RolePanel
        public string[] effArray;   // effects put under the model's Eff node
    }

    public delegate void RoleChangeListen(RoleInfo info);

    /// <summary>
    /// One row per hero, in PlayerData.pRoleLv order; effArray is '*'-separated (empty: none).
    /// </summary>
    private const string ROLE_SHOW_DATA_PATH = "DataBase/RoleShowData";

    public List<RoleInfo> roleList = new List<RoleInfo>();

    private int m_ShowIndex;
    private List<RoleChangeListen> m_lstListen = new List<RoleChangeListen>();

    public RoleShowCenter()
    {
        string[] rows = ConfigLoadJson.LoadJson(ROLE_SHOW_DATA_PATH);
        for (int i = 0; i < rows.Length; i++)
        {
            if (rows[i].Trim().Length == 0)
            {
                continue;
            }
            JsonData jd = JsonMapper.ToObject(rows[i]);
            RoleInfo info = new RoleInfo();
            info.id = roleList.Count;
            info.key = jd["key"].ToString();
            info.nameSrc = jd["nameSrc"].ToString();
            info.descSrc = jd["descSrc"].ToString();
            info.nameSrc2 = jd["nameSrc2"].ToString();
            info.effArray = DataReader.SplitStringToStringList(jd["effArray"].ToString(), '*').ToArray();
            roleList.Add(info);
        }
    }

    /// <summary>
    /// Adds a listener for hero changes; each panel adds its own, and adding the same one again
    /// changes nothing.
    /// </summary>
    public void SetRoleChangeListen(RoleChangeListen listen)
    {
        if (listen != null && !m_lstListen.Contains(listen))
        {
            m_lstListen.Add(listen);
        }
    }

    /// <summary>
    /// Selects a hero without telling the listeners; the caller refreshes itself.
    /// </summary>
    public void SetRole(int index)
    {
        if (index >= 0 && index < roleList.Count)
        {
            m_ShowIndex = index;
        }
    }

    /// <summary>
    /// Steps to the previous (-1) or next (+1) hero, wrapping around, and tells every listener.
    /// </summary>
    public void SetRoleNext(int delta)
    {
        m_ShowIndex = ((m_ShowIndex + delta) % roleList.Count + roleList.Count) % roleList.Count;

        RoleInfo info = GetShowRole();
        RoleChangeListen[] copy = m_lstListen.ToArray();
        for (int i = 0; i < copy.Length; i++)
        {
            // A listener on a destroyed panel is dropped.
            Object target = copy[i].Target as Object;
            if (!ReferenceEquals(target, null) && target == null)
            {
                m_lstListen.Remove(copy[i]);
                continue;
            }
            copy[i](info);
        }
    }

    public RoleInfo GetShowRole()
    {
        return roleList[m_ShowIndex];
    }
}
