/*
 * Watches for level completion and is reached through a static instance set in Awake. SetLevelData
 * loads the level's data, and OpenCheckLevelComplete arms the check, which Update then runs every
 * frame. A normal level wins once LoadMonsterEditor lists no monsters. A boss level searches once
 * for a boss; it wins when that boss's behaviour is DEATH, killing the remaining monsters, or,
 * with no boss found, when the monsters run out. A win flags the level data, requests the win
 * panel, plays the win sound and disarms the check.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// These values are compared as ints with the level's passConditions.
/// </summary>
public enum LevelConditionDef {
    MORMAL, //常规获胜
    KILL_BOSS //击杀Boss获胜
}

public class LevelManage : MonoBehaviour {
    private static LevelManage mInstance;
    private LevelData m_levelData;
    private bool m_bIsStart;
    private Monster m_bossMonster;
    private bool m_bIsFindBoss;
    public static LevelManage Instance {
        get { return mInstance; }
    }
    void Awake()
    {
        // The boss search is enabled once per instance.
        mInstance = this;
        m_bIsFindBoss = true;
    }
    void Start () {
	
	}
	
	
	void Update () {
        PassCompleteLogic();
    }

    /// <summary>
    /// 任务完成
    /// </summary>
    public void OpenCheckLevelComplete() {
        // SetLevelData must have run first, because the check reads m_levelData.
        m_bIsStart = true;
    }
    /// <summary>
    /// 通关逻辑
    /// </summary>
    private void PassCompleteLogic() {
       
        if (m_bIsStart) {
            // A passConditions value other than 0 or 1 matches no case and never wins.
            switch (m_levelData.passConditions) {
                case (int)LevelConditionDef.MORMAL:
                    //判断怪物个数
                    if (LoadMonsterEditor.Instance.GetLstMonster().Count <= 0) {
                        DynamicLevelData dyLevelData = DataCenter.Instance.Get_LevelData();
                        dyLevelData.pIsWin = true;
                        DataCenter.Instance.Set_IsShowWinPanel(true);
                        //播放胜利音乐
                        AudioManager.Instance.PlayAudio(AudioNameDef.WIN, false, true, AudioType.Sound);
                        m_bIsStart = false;
                    }
                 break;
                case (int)LevelConditionDef.KILL_BOSS:
                    //需要找到boss
                    if (m_bIsFindBoss) {
                        //不会有boss死亡后加入boss的情况
                        if (m_bossMonster == null) {
                            List<Monster> lstMonster = LoadMonsterEditor.Instance.GetLstMonster();
                            foreach (Monster item in lstMonster) {
                                // The first boss in list order is the one tracked.
                                if (item.GetMonsterData().monsterType == MonsterTypeDef.MONSTER_BOSS) {
                                    m_bossMonster = item;
                                    m_bIsFindBoss = false;
                                    break;
                                }
                            }
                            // The last paragraph has all spawned by now: with no boss in it, clearing the monsters wins.
                            m_bIsFindBoss = false;
                        }
                        break;
                    }
                    //在boss的话， 直接判断boss
                    if (m_bossMonster != null) {
                        if (m_bossMonster.behaviour == BehaviourType.DEATH) {
                            List<Monster> lstMonster = LoadMonsterEditor.Instance.GetLstMonster();
                            foreach (Monster item in lstMonster)
                            {
                                // Every other monster is killed with TriggerTheDeath before the
                                // win is recorded.
                                if (item != m_bossMonster)
                                {
                                    //将小怪全部杀掉
                                    item.TriggerTheDeath();
                                }
                            }
                            DynamicLevelData dyLevelData = DataCenter.Instance.Get_LevelData();
                            dyLevelData.pIsWin = true;
                            DataCenter.Instance.Set_IsShowWinPanel(true);
                            //播放胜利音乐
                            AudioManager.Instance.PlayAudio(AudioNameDef.WIN, false, true, AudioType.Sound);
                            m_bIsStart = false;
                        }

                    }
                    else {
                        // With no boss found, the normal rule applies: an empty monster list wins.
                        if (LoadMonsterEditor.Instance.GetLstMonster().Count <= 0)
                        {
                            DynamicLevelData dyLevelData = DataCenter.Instance.Get_LevelData();
                            dyLevelData.pIsWin = true;
                            DataCenter.Instance.Set_IsShowWinPanel(true);
                            //播放胜利音乐
                            AudioManager.Instance.PlayAudio(AudioNameDef.WIN, false, true, AudioType.Sound);
                            m_bIsStart = false;
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// An unknown id logs an error and falls back to level 1.
    /// </summary>
    public void SetLevelData(int _levelId) {
        m_levelData = LevelData.SetKeyGetData(_levelId);
        if (m_levelData == null) {
            Debug.LogError("_levelId = " + _levelId);
            m_levelData = LevelData.SetKeyGetData(1);
        }
    }

    /// <summary>
    /// Type 0 and type 1 tasks get -1, and every other type or missing id stays 0. Example: types
    /// 0, 2 and a missing id give [-1, 0, 0].
    /// </summary>
    private int[] Task() {
        int[] progress = new int[m_levelData.lstTaskId.Count];
        for (int i = 0; i < m_levelData.lstTaskId.Count; i++) {
            LevelTaskData taskData = LevelTaskData.SetKeyGetData(m_levelData.lstTaskId[i]);
            if (taskData != null) {
                switch (taskData.type) {
                    case 0:
                        progress[i] = -1;
                        break;
                    case 1:
                        progress[i] = -1;
                        break;
                }
            }
        }

        return progress;
    }

    public void DestroyData() {
        // Only the static reference is cleared, so Instance returns null; the object itself is not
        // destroyed.
        mInstance = null;
    }
}
