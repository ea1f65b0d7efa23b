using UnityEngine;

/// <summary>
/// Holds the live player save and the state of the current battle. Callers change the returned
/// objects in place; the setters save and tell the listeners (event names in NameDef).
/// </summary>
public class DataCenter : Singleton<DataCenter>
{
    private PlayerData m_PlayerData;
    private DynamicLevelData m_LevelData;

    /// <summary>
    /// The one player record, loaded from the save on first use.
    /// </summary>
    public PlayerData Get_PlayerData()
    {
        if (m_PlayerData == null)
        {
            m_PlayerData = PlayerData.Load();
            m_PlayerData.Init();
        }
        return m_PlayerData;
    }

    public void Set_PlayerData(PlayerData data)
    {
        m_PlayerData = data;
        m_PlayerData.Save();
        SingletonNoMono<MessageCenter>.Instance.Run<PlayerData>(NameDef.PlayerData_Evt, m_PlayerData);
    }

    /// <summary>
    /// The current battle's state; a fresh one until a battle sets its own.
    /// </summary>
    public DynamicLevelData Get_LevelData()
    {
        if (m_LevelData == null)
        {
            m_LevelData = new DynamicLevelData();
        }
        return m_LevelData;
    }

    public void Set_LevelData(DynamicLevelData data)
    {
        m_LevelData = data;
        SingletonNoMono<MessageCenter>.Instance.Run<DynamicLevelData>(NameDef.LevelData_Evt, m_LevelData);
    }

    /// <summary>
    /// True when the level is won, false when the hero has died.
    /// </summary>
    public void Set_IsShowWinPanel(bool isWin)
    {
        SingletonNoMono<MessageCenter>.Instance.Run<bool>(NameDef.Win_Evt, isWin);
    }

    public void Set_IsCrit(bool isCrit)
    {
        SingletonNoMono<MessageCenter>.Instance.Run<bool>(NameDef.Crit_Evt, isCrit);
    }

    /// <summary>
    /// id is the stored role level (roleId*100 + level) after an upgrade.
    /// </summary>
    public void Set_UpgradeSuccessId(int id)
    {
        SingletonNoMono<MessageCenter>.Instance.Run<int>(NameDef.Upgrade_Success_Evt, id);
    }
}
