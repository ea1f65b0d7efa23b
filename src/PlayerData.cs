/*
 * Holds the player's saved progress and settings, including per-level progress kept as
 * "model|level|stars|completeMask" strings. Init parses those strings into m_dicOpenLevel, keyed
 * by model id and then level id. OpenSelectLevel updates the map and the string list together,
 * then calls Save. Role levels are stored as packed integers and read back by getRoleLv.
 */
using cn.sharesdk.unity3d;
using System.Collections.Generic;
using LitJson;


public class PlayerData : LocalDataBase<PlayerData>
{
    public bool pIsGuid = false;
    public int pGuidId = 0;

    public string energyTime;              // 记录体力的时间
    public int pEnergy = 10;                 // 玩家体力
    public int pGold = 0;                  // 玩家金币
    public int pFruit = 0;                // 玩家果实
    public int pDiamond = 0;                // 玩家砖石
    public int pRebornPill = 0;         // 复活药水
    public bool pDropDouble = false;    // 是否双倍掉落（分享获得）

    public System.Collections.Generic.List<string> pGiftOnce = new List<string>();

    public System.Collections.Generic.List<int> pRoleLv = new List<int>();

    public System.Collections.Generic.List<int> plstSelectLevelId = new List<int>();
    public System.Collections.Generic.List<string> pLstSelectLevelData = new List<string>();
        
    public long pTimeStamp;

    public bool playMusic = true;
    public bool playSound = true;


    public int pSignCount = 0;
    public bool pSureSign = false;


    public int pLevelConfigId;          // 选择的游戏关卡世界ID
    public int pLevelId;                // 选择的游戏关卡ID
    public int pLevelModelId;           // 选择的游戏关卡模式ID

    /// <summary>
    /// Field initializers run before this body, so both lists are still empty and both Count checks
    /// pass here.
    /// </summary>
    public PlayerData()
    {
        // Each entry packs roleId*100 + level: 110101 is role 1101 at level 1, and 210100 is role
        // 2101 at level 0.
        pRoleLv.Add(110101);
        pRoleLv.Add(210100);
        pRoleLv.Add(310100);
        pRoleLv.Add(410100);
        pRoleLv.Add(510100);
        pRoleLv.Add(610100);

        pIsGuid = true;
        pGuidId = 0;

        pTimeStamp = 0;

        if (plstSelectLevelId.Count <= 0)
        {
            for (int i = 0; i < 2; ++i)
            {
                plstSelectLevelId.Add(0);
            }
        }

        if (pLstSelectLevelData.Count <= 0)
        {
            // In debug mode, models 0 and 1 each get levels 0 to 19 with 1 star and mask 1, plus
            // large currency amounts. Otherwise, each model opens only level 0 with no stars.
            if (AndroidCaller.Instance.GameUseFor == AndroidCaller.GameUse.GAME_USE_FOR_DEBUG)
            {
                for (int i = 0; i < 2; ++i)
                {
                    for (int j = 0; j < 20; ++j)
                    {
                        pLstSelectLevelData.Add(i + "|" + j + "|1|1");
                    }
                }
                pDiamond = 9999;
                pFruit = 9999;
                pGold = 9999;
                pEnergy = 1000;
            }
            else
            {
                for (int i = 0; i < 2; ++i)
                {
                    pLstSelectLevelData.Add(i + "|0|0|0");
                }
            }
        }
    }

    public Dictionary<int, Dictionary<int, UISelectLevelData>> m_dicOpenLevel
    {
        get;
        private set;
    }
      
    /// <summary>
    /// Must run before OpenSelectLevel, which throws while m_dicOpenLevel is still null; calling it
    /// again rebuilds the map from the list.
    /// </summary>
    public void Init()
    {
        DisassembleSelectLevelData();
    }
    private void DisassembleSelectLevelData()
    {
        m_dicOpenLevel = new Dictionary<int, Dictionary<int, UISelectLevelData>>();
        foreach (string itemData in pLstSelectLevelData)
        {
            // Each entry needs four integer parts, or int.Parse or the index throws; a repeated
            // level id within one model makes Add throw.
            string[] arr = itemData.Split('|');
            int modelId = int.Parse(arr[0]);
            int levalId = int.Parse(arr[1]);
            int starCount = int.Parse(arr[2]);
            int complete = int.Parse(arr[3]);

            if (!m_dicOpenLevel.ContainsKey(modelId))
            {
                m_dicOpenLevel[modelId] = new Dictionary<int, UISelectLevelData>();
            }

            UISelectLevelData selecLevelData = new UISelectLevelData();
            selecLevelData.levelId = levalId;
            selecLevelData.starCount = starCount;
            selecLevelData.complete = complete;
            m_dicOpenLevel[modelId].Add(selecLevelData.levelId, selecLevelData);
        }
    }

    /// <summary>
    /// Only models already in the map change; for an unknown model nothing is stored, but Save
    /// still runs.
    /// </summary>
    public void OpenSelectLevel(int _modelId, int _levelId, int _startCount, int _complete)
    {
        UISelectLevelData selectLevelData = null;
        if (m_dicOpenLevel.ContainsKey(_modelId))
        {
            if (m_dicOpenLevel[_modelId].ContainsKey(_levelId))
            {
                selectLevelData = m_dicOpenLevel[_modelId][_levelId];
                // The old string is rebuilt from the stored values so its list entry can be
                // swapped out, leaving one string per level.
                string selectLevelStr = _modelId + "|" + _levelId + "|" + selectLevelData.starCount + "|" + selectLevelData.complete;
                if (pLstSelectLevelData.Contains(selectLevelStr))
                {
                    pLstSelectLevelData.Remove(selectLevelStr);
                }
                selectLevelData.levelId = _levelId;
                // Completion bits accumulate and stars are recounted from bits 0 to 2, so
                // _startCount is ignored here. For example, stored mask 1 with _complete 4 gives
                // mask 5 and 2 stars, saved as "model|level|2|5".
                selectLevelData.complete = _complete | selectLevelData.complete;
                int cp = 0;
                if ((selectLevelData.complete & (1 << 0)) == 1)
                {
                    cp++;
                }
                if ((selectLevelData.complete & (1 << 1)) == 2)
                {
                    cp++;
                }
                if ((selectLevelData.complete & (1 << 2)) == 4)
                {
                    cp++;
                }
                selectLevelData.starCount = cp;//关卡开启星级                
                pLstSelectLevelData.Add(_modelId + "|" + _levelId + "|" + selectLevelData.starCount + "|" + selectLevelData.complete);
            }
            else
            {
                // A level new to a known model takes the given star count and mask as they are.
                selectLevelData = new UISelectLevelData();
                selectLevelData.levelId = _levelId;
                selectLevelData.starCount = _startCount;
                selectLevelData.complete = _complete;
                m_dicOpenLevel[_modelId].Add(_levelId, selectLevelData);

                pLstSelectLevelData.Add(_modelId + "|" + _levelId + "|" + _startCount + "|" + _complete);
            }
        }
        Save();
    }
    /// <summary>
    /// Splits each entry by roleId: 110101 / 100 is 1101 and 110101 % 100 is 1. If several entries
    /// match, the last one wins; with no match it returns 0, the same value as a level-0 role.
    /// </summary>
    public int getRoleLv(int roleId)
    {
        int roleLv = 0;
        for (int i = 0; i < pRoleLv.Count; i++)
        {
            if (pRoleLv[i]/100 == roleId)
            {
                roleLv = pRoleLv[i]%100;
            }
        }
        return roleLv;
    }
}

/// <summary>
/// Progress for one level: its id, star count and completion bitmask, as stored in m_dicOpenLevel.
/// </summary>
public class UISelectLevelData
{
    public int levelId;
    public int starCount;
    public int complete;
}
