/*
 * Owns the player. It builds the player from the level's prefab, writes its stats and skill list
 * into DynamicLevelData, adds the joystick canvas, and works out the damage the player deals. It
 * also runs a three-second combo window: each hit restarts it, and when it lapses in DataUpdate,
 * pContinueAtk returns to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleService : SingletonNoMono<RoleService>
{
    private Player m_Player;

    private float m_ContinueHitTm;

    private readonly string m_CharacterPath = "Prefabs/Characters/";

    GameObject mEasyTouchGameObject;

    public void CreateRole()
    {
        SetPlayerProperty();

        GameObject roleGo = Resources.Load<GameObject>(string.Format
            ("{0}{1}", m_CharacterPath, DataCenter.Instance.Get_LevelData().pPlayerSrcId.ToString()));
        roleGo = GameObject.Instantiate(roleGo, Vector3.zero, Quaternion.identity);

        RectTransform rectT = roleGo.GetComponent<RectTransform>();
        roleGo.transform.localScale = Vector3.one;
        roleGo.transform.localRotation = Quaternion.identity;

        m_Player = roleGo.AddComponent<Player>();

        // The player is placed at the ground height read from the new Player, so this line must
        // follow AddComponent.
        roleGo.transform.localPosition = new Vector3(0f, m_Player.m_fGround, 0f);

        CreateEasyTouch();
    }

    public void DataUpdate(float deltaTime)
    {
        if (m_Player != null)
        {
            m_Player.DataUpdate(deltaTime);
        }

        // Counts down only while positive, and the combo count is cleared once when it crosses
        // zero. For example, 0.05 left with a deltaTime of 0.1 gives -0.05 and a reset.
        if (m_ContinueHitTm > 0)
        {
            m_ContinueHitTm -= deltaTime;

            if (m_ContinueHitTm <= 0)
            {
                DataCenter.Instance.Get_LevelData().pContinueAtk = 0;
            }
        }
    }

    public void CreateEasyTouch()
    {
        mEasyTouchGameObject = SingletonNoMono<ResourceManager>.Instance.CreateGameObject("Prefabs/UI/EasyTouchControlsCanvas");
        Transform JoystickTransform = mEasyTouchGameObject.transform.Find("Joystick");
        ETCJoystick Joystick = JoystickTransform.GetComponent<ETCJoystick>();
        Joystick.visible = true;
    }

    public void SetEasyTouchVisible(bool isVisible)
    {
        if (mEasyTouchGameObject != null)
        {
            mEasyTouchGameObject.SetActive(isVisible);
        }
    }

    public void SetPlayerProperty()
    {
        DynamicLevelData levelData = DataCenter.Instance.Get_LevelData();
        levelData.pHp = RoleData.GetRoleDataDic()[levelData.pId].hp;
        levelData.pMaxHp = RoleData.GetRoleDataDic()[levelData.pId].hp;
        levelData.pAttack = RoleData.GetRoleDataDic()[levelData.pId].attack;
        levelData.pCritRate = RoleData.GetRoleDataDic()[levelData.pId].critRate;
        levelData.pIsBossBehit = false;
        levelData.pIsPlayerBehit = false;
        levelData.pIsWin = false;
        levelData.pIsLose = false;

        levelData.pAtkSkillList = new List<int>();
        // The GlobalData entry keyed by the player source id holds skill ids joined by '*', so
        // "11*12" becomes [11, 12]. A non-numeric part makes int.Parse throw. Skill3Logic reads
        // index 5, so that skill needs six or more ids.
        string[] lstSkillId = GlobalData.GetGlobalDataDic()[levelData.pPlayerSrcId.ToString()].value.Split('*');
        for(int i=0, len = lstSkillId.Length; i < len; i++)
        {
            levelData.pAtkSkillList.Add(int.Parse(lstSkillId[i]));
        }
    }

    public void CalculateDamageValue(Monster monster = null, int skillId = 0, bool isNormalAtk = true)
    {
        // monster must not be null, because its behaviour is read first. Dead monsters take no
        // damage.
        if (monster.behaviour == BehaviourType.DEATH)
        {
            return;
        }


        DynamicLevelData levelData = DataCenter.Instance.Get_LevelData();
        // Example: attack 100, hurtRate 0.2 and a roll of 1.0 give 120. The floor of 1 is applied
        // before the 50% bonus, which raises this to 180, and a crit makes it 270.
        float damageValue = levelData.pAttack * (1 + SkillData.GetSkillDataDic()[skillId].hurtRate);
        float randomNum = UnityEngine.Random.Range(0.95f, 1.05f);
        damageValue = damageValue * randomNum;

        if (damageValue < 1)
        {
            damageValue = 1;
        }


        if (DataCenter.Instance.Get_LevelData().pAtkAdd)
        {
            damageValue = damageValue + damageValue * 0.5f;
        }

        // critRate is compared on a 0 to 100 scale, so a value of 25 crits about a quarter of
        // hits.
        float randomRate = UnityEngine.Random.Range(0f, 100f);
        float critRate = levelData.pCritRate;
        Vector3 roleLookDir = m_Player.transform.localEulerAngles;
        // Gives 1 for a yaw in [270, 360) or [0, 91], otherwise 0. The value is passed to
        // NormalHarm and Strike.
        int isLeft = ((roleLookDir.y < 360f && roleLookDir.y >= 270f) || (roleLookDir.y >= 0 && roleLookDir.y <= 91f)) == true ? 1 : 0;

        if (randomRate >= 0 && randomRate <= critRate)
        {
            damageValue = damageValue * 1.5f;
            monster.CritHarm(Mathf.CeilToInt(damageValue));
            DataCenter.Instance.Set_IsCrit(true);
        }
        else
        {
            monster.NormalHarm(Mathf.CeilToInt(damageValue), isLeft);
        }

        monster.Strike(Mathf.CeilToInt(damageValue), SkillData.GetSkillDataDic()[skillId].strikeType, isLeft, isNormalAtk);

        levelData.pContinueAtk++;
        DataCenter.Instance.Set_LevelData(levelData);

        // Each hit reopens the three-second combo window that DataUpdate counts down.
        m_ContinueHitTm = 3;

    }

    /// <summary>
    /// GameScene.Setup calls this before it uses LoadMonsterEditor.Instance and
    /// LevelManage.Instance.
    /// </summary>
    public void CreateMonsterEditor()
    {
        GameObject monsterEdGo = new GameObject("LoadMonsterEditor");
        monsterEdGo.AddComponent<LoadMonsterEditor>();
        monsterEdGo.AddComponent<LevelManage>();
    }

    public void BreakBarriers(Barrier barrier= null)
    {
        barrier.SubHp(1);

    }

    public Player GetPlayer()
    {
        return m_Player;
    }

    public void ClearRole()
    {
        // Only drops the reference; the player GameObject is not destroyed here.
        m_Player = null;
    }
}
