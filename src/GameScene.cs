/*
 * Gameplay scene for the level named by the player's pLevelConfigId. Setup creates the player,
 * camera and level loaders, shows GamePanel, starts a countdown timer from the level config and
 * plays the level's music. DataUpdate ticks the camera, the roles and the timer each frame.
 * Uninstall tears these down and clears the per-level UI HP records.
 */
using UnityEngine;

public class GameScene : AbsScene
{
    private Timer m_GameTimer;

    private DynamicLevelData levelData;

    public GameScene(string name) : base(name)
    { }

    public override void Setup()
    {
        base.Setup();
        SingletonNoMono<RoleService>.Instance.CreateRole();
        SingletonNoMono<CameraManager>.Instance.SetUp();
        // Creates the LoadMonsterEditor and LevelManage components that the Instance calls below
        // rely on.
        SingletonNoMono<RoleService>.Instance.CreateMonsterEditor();

        int levelId = DataCenter.Instance.Get_PlayerData().pLevelConfigId;
        Debug.Log("当期关卡ID = " + levelId);
        // When pIsGuid is true, LoadParagraph is skipped for this level.
        if (!DataCenter.Instance.Get_PlayerData().pIsGuid)
        {
            LoadMonsterEditor.Instance.LoadParagraph(levelId);
        }
        LevelManage.Instance.SetLevelData(levelId);
        Singleton<UIManager>.Instance.ShowPanel("GamePanel", null);

        levelData = DataCenter.Instance.Get_LevelData();
        levelData.pGameTime = LevelData.SetKeyGetData(levelId).gameTime;
        // The timer runs for the config's gameTime. Its interval callback lowers pGameTime by one
        // each time and broadcasts it, and its end callback drops the timer.
        m_GameTimer = Timer.CreateTimer(LevelData.SetKeyGetData(levelId).gameTime, GameTmOverHandler, null);
        m_GameTimer.SetIntervalCallback(1, TimeCountHandler);

        AudioManager.Instance.PlayAudio(LevelData.SetKeyGetData(levelId).bmg, true, true, AudioType.BgMusic);
    }

    public override void DataUpdate(float deltaTime)
    {
        base.DataUpdate(deltaTime);
        SingletonNoMono<CameraManager>.Instance.DataUpdate(deltaTime);
        SingletonNoMono<RoleService>.Instance.DataUpdate(deltaTime);

        // The timer is null after GameTmOverHandler or Uninstall, which stops all further timer
        // updates.
        if (m_GameTimer != null)
        {
            m_GameTimer.Update(deltaTime);
        }
    }

    public override void Uninstall()
    {
        base.Uninstall();
        SingletonNoMono<RoleService>.Instance.ClearRole();
        SingletonNoMono<CameraManager>.Instance.UnInstall();
        Singleton<UIManager>.Instance.HidePanel("GamePanel");

        SingletonNoMono<EffectManager>.Instance.ClearAllEffect();

        AudioManager.Instance.ClearAllAudio();

        DynamicLevelData levelData = DataCenter.Instance.Get_LevelData();
        levelData.pDicCreateUIHpId.Clear();
        levelData.pDicChangeUIHpId.Clear();
        levelData.pLstDestroyUIHpId.Clear();

        if (LoadMonsterEditor.Instance != null) //在快退出游戏销毁两个单例
        {
            LoadMonsterEditor.Instance.DestroyData();
        }
        if (LevelManage.Instance != null)
        {
            LevelManage.Instance.DestroyData();
        }

        m_GameTimer = null;
    }

    private void TimeCountHandler(ParamTable table)
    {
        levelData.pGameTime--;
        SingletonNoMono<MessageCenter>.Instance.Run("LevelData_Evt", levelData);
    }

    private void GameTmOverHandler(ParamTable table)
    {
        m_GameTimer = null;
    }

    /// <summary>
    /// Ignores the name passed to the constructor and reads sceneName from the current level's
    /// config on each call.
    /// </summary>
    public override string GetSceneName()
    {
        return LevelData.SetKeyGetData(DataCenter.Instance.Get_PlayerData().pLevelConfigId).sceneName;
    }
}
