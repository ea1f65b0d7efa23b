/*
 * Builds the level grid for each mode from the children of each parent entry. Init walks every
 * child and numbers the LevelItem children in order. It marks each one as locked, open or selected
 * from the player's open-level data, the guide state and the saved selection. It records the
 * selected item per mode in m_lstCurSelectItem, which PassSelectPanel and PassSelectLevelItem
 * later index by mode, and moves the highlight m_effTrans onto that item.
 */
using UnityEngine;
using System.Collections.Generic;

public class PassSelectLevel : MonoBehaviour {
    /// <summary>
    /// Holds the selected item for each mode, in parent order. Other code indexes it by mode, so
    /// each mode is expected to add exactly one item during Init.
    /// </summary>
    public List<PassSelectLevelItem> m_lstCurSelectItem { get; set; }
    public Transform[] parent;
    public Transform m_effTrans;
    /// <summary>
    /// Every child of each parent, whether it is a LevelItem or not, keyed by mode index.
    /// </summary>
    private Dictionary<int, List<Transform>> m_dicAllTrans = new Dictionary<int, List<Transform>>();
    /// <summary>
    /// Maps mode index to level id to the LevelItem transform.
    /// </summary>
    private Dictionary<int, Dictionary<int, Transform>> m_dicLevel = new Dictionary<int, Dictionary<int, Transform>>();
    public void Init() {
        int levelId = 0;
        int levelConfigId = 0;

        // Both maps are cleared first, so Init can run again on every show without Add throwing on
        // existing keys.
        m_dicAllTrans.Clear();
        m_dicLevel.Clear();
        m_lstCurSelectItem = new List<PassSelectLevelItem>();
        for (int i = 0; i < parent.Length; i++) {
            levelId = 0;
            // Config ids start at 1 for mode 0 and at 21 for mode 1, and they rise by one per
            // LevelItem. levelId restarts at 0 for each mode.
            levelConfigId = 1 + i * 20;
            for (int j = 0; j < parent[i].childCount; j++) {
                Transform child = parent[i].GetChild(j);
                string[] childNames = child.name.Split('_');
                // Only children whose name begins with LevelItem before the first underscore count
                // as levels. Other children are still recorded in m_dicAllTrans.
                if (childNames[0].Equals("LevelItem")) {
                    PassSelectLevelItem levelItem = null;
                    Dictionary<int, UISelectLevelData> dic = DataCenter.Instance.Get_PlayerData().m_dicOpenLevel[i];
                    // A level is open when the mode's open-level dictionary holds its id. Open
                    // items get their original sprite back before SetData, because locked items
                    // had it replaced.
                    if (dic.ContainsKey(levelId)) {
                        levelItem = child.gameObject.GetComponent<PassSelectLevelItem>();
                        if (levelItem == null) {
                            levelItem = child.gameObject.AddComponent<PassSelectLevelItem>();
                        }
                        levelItem.ResetImage();
                        bool isGuid = false;
                        // During guide order 2, the first open level, dic[0], is forced as the
                        // selection with state 1 and the other open levels get state 2. Order 11
                        // does the same with dic[1] when at least two levels are open.
                        if (DataCenter.Instance.Get_PlayerData().pIsGuid && GuidPanel.m_iOrderId == 2)
                        {
                            if (levelId == dic[0].levelId)
                            {
                                levelItem.SetData(i, levelId, levelConfigId, 1, dic[levelId].starCount);
                                m_lstCurSelectItem.Add(levelItem);
                                DataCenter.Instance.Get_PlayerData().pLevelConfigId = levelConfigId;
                                m_effTrans.transform.position = levelItem.transform.position;
                            }
                            else
                            {
                                levelItem.SetData(i, levelId, levelConfigId, 2, dic[levelId].starCount);
                            }
                            isGuid = true;
                        }
                        if (DataCenter.Instance.Get_PlayerData().pIsGuid && GuidPanel.m_iOrderId == 11 && dic.Count > 1)
                        {
                            if (levelId == dic[1].levelId)
                            {
                                levelItem.SetData(i, levelId, levelConfigId, 1, dic[levelId].starCount);
                                m_lstCurSelectItem.Add(levelItem);
                                DataCenter.Instance.Get_PlayerData().pLevelConfigId = levelConfigId;
                                m_effTrans.transform.position = levelItem.transform.position;
                            }
                            else
                            {
                                levelItem.SetData(i, levelId, levelConfigId, 2, dic[levelId].starCount);
                            }
                            isGuid = true;
                        }

                        // Outside those guide steps the selection comes from plstSelectLevelId for
                        // the mode, the value SetLevelID saves. The matching item also sets
                        // pLevelConfigId and receives the highlight.
                        if (!isGuid)
                        {
                            if (levelId == DataCenter.Instance.Get_PlayerData().plstSelectLevelId[i])
                            {
                                levelItem.SetData(i, levelId, levelConfigId, 1, dic[levelId].starCount);
                                m_lstCurSelectItem.Add(levelItem);
                                DataCenter.Instance.Get_PlayerData().pLevelConfigId = levelConfigId;
                                m_effTrans.transform.position = levelItem.transform.position;
                            }
                            else
                            {
                                levelItem.SetData(i, levelId, levelConfigId, 2, dic[levelId].starCount);
                            }
                        }
                    }
                    else {
                        levelItem = child.gameObject.GetComponent<PassSelectLevelItem>();
                        if (levelItem == null) {
                            levelItem = child.gameObject.AddComponent<PassSelectLevelItem>();
                        }
                        // Unopened levels get state 0 and no stars.
                        levelItem.SetData(i, levelId, levelConfigId, 0, 0);
                    }
                    levelItem.passSelectLevel = this;
                    if (!m_dicLevel.ContainsKey(i)) {
                       m_dicLevel.Add(i, new Dictionary<int, Transform>());
                    }
                    m_dicLevel[i].Add(levelId, child);
                    levelId++;
                    levelConfigId++;
                }

                if (!m_dicAllTrans.ContainsKey(i)) {
                    m_dicAllTrans.Add(i, new List<Transform>());
                }
                m_dicAllTrans[i].Add(child);
            }
        }

    }
}
