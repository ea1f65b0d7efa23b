/*
 * Plain mutable state for one level run: player stats and counters, flags for win, lose and hits,
 * and boss HP values for its bar. It also keeps string-keyed collections of UI HP objects to
 * create, destroy or update.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynamicLevelData
{
    public int pId = 0;
    public int pPlayerSrcId;
    public int pLv = 0;
    public int pHp = 0;
    public int pMaxHp = 0;
    public int pAttack = 0;
    public int pCritRate = 0;
    public float pGameTime = 0;
    public int pContinueAtk = 0;
    public int pGetCoins = 0;
    public int pGetFruits = 0;

    public bool pAtkAdd = false; //增强攻击力

    public int pDefenseCount;

    public bool pIsWin;
    public bool pIsLose;

    public bool pIsPlayerBehit;
    public bool pIsShowAdvanceImage;

    public bool pIsBossBehit;
    
    public List<int> pAtkSkillList;

    
    public int pBossSrcId = 101;
    public float pBossMaxHp = 0;
    public float pBossCurHp = 0;
    public bool pIsShowBossHp = false;
    public byte pBossHeadIconState = 0;

    /// <summary>
    /// The three UI HP collections share string keys: objects to create map to a GameObject, ids to
    /// destroy are listed, and HP changes map to a float.
    /// </summary>
    public Dictionary<string, GameObject> pDicCreateUIHpId = new Dictionary<string, GameObject>();
    public List<string> pLstDestroyUIHpId = new List<string>();
    public Dictionary<string, float> pDicChangeUIHpId = new Dictionary<string, float>();

}
