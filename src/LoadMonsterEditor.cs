/*
 * Spawns a level's barriers and monsters from the JSON level-editor config
 * "DataBase/LevelEditorData", where each level holds paragraphs and each paragraph holds barriers
 * and timed rounds of monsters. LoadParagraph reads the config on first use, moves a collider to
 * the paragraph's limit point, places its barriers and starts the CreateMonsterLogic coroutine.
 * Once every round has spawned, Update waits for the live monster list to empty and then calls
 * NextParagraph, which loads the following paragraph. Monsters and barriers queue their own
 * removal through AddDestoryMonster and AddDestoryBarrier, and Update takes them out of the live
 * lists. Update also shows gift offers when the player passes configured x positions.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class LoadMonsterEditor : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in DestroyData, so Instance returns null after DestroyData.
    /// </summary>
    private static LoadMonsterEditor mInstance;
    public static LoadMonsterEditor Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// Keyed by levelId; Dictionary.Add throws if the config repeats a levelId.
    /// </summary>
    private Dictionary<int, TestLevel> m_dicEditorLevel = new Dictionary<int, TestLevel>();
    private TestParagraph curParagraph;
    /// <summary>
    /// Reset to zero only when the config is first loaded; after that LoadParagraph uses whatever
    /// index NextParagraph left.
    /// </summary>
    private int m_iCurParagraph;
    private int m_iCurLevel;
    private float m_fLimitPoint;
    private GameObject limitPointColObj;
    /// <summary>
    /// Set once all rounds of the current paragraph have spawned; Update then polls for the monster
    /// list to empty.
    /// </summary>
    private bool m_bIsCheckLoadNext;
    /// <summary>
    /// Running counter appended to spawned object names, which keep names distinct as keys in
    /// pDicCreateUIHpId.
    /// </summary>
    private int m_iCreateMonsterIndex = 0;
    private List<Monster> m_lstMonster = new List<Monster>();
    private List<Monster> m_lstDestoryMonster = new List<Monster>();
    /// <summary>
    /// Non-boss monsters only; m_lstMonster holds every spawned monster.
    /// </summary>
    private List<Monster> m_lstOnlyMonster = new List<Monster>();
    private List<Barrier> m_lstBarrier = new List<Barrier>();
    private List<Barrier> m_lstDestoryBarrier = new List<Barrier>();
    private List<GameObject> m_lstProp = new List<GameObject>();
    private Coroutine createMonsterCoroutine;

    public delegate void CallBack();
    private CallBack nextParagraphCallBack;
    public MonsterAIManage monsterAIManage;

    //引导礼包
    private float m_fTriggerGift1X = -10;
    /// <summary>
    /// Position the gift object moves to after the first gift is shown; the trigger thresholds
    /// themselves come from LevelData.
    /// </summary>
    private float m_fTriggerGift2X = -20;
    /// <summary>
    /// 0 waits for the first threshold, 1 for the second, and 2 or more does nothing.
    /// </summary>
    private int m_iTriggerGiftOrder = 0;
    private GameObject triggerGiftObj;

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        CreateTriggerGift(true , m_fTriggerGift1X);
    }

    void Update()
    {
        // This check runs before the queued removals below, so a monster queued in this frame is
        // removed at the end of it and the paragraph advances on the next frame.
        if (m_bIsCheckLoadNext == true)
        {
            if (m_lstMonster.Count <= 0)
            {
                NextParagraph();
                // Cleared even when NextParagraph finds no further paragraph, so the last
                // paragraph does not retry every frame.
                m_bIsCheckLoadNext = false;
            }
        }

        if (m_lstDestoryMonster.Count > 0)
        {
            foreach (Monster _monster in m_lstDestoryMonster)
            {
                GetLstMonster().Remove(_monster);
            }
            m_lstDestoryMonster.Clear();
        }

        if (m_lstDestoryBarrier.Count > 0)
        {
            foreach (Barrier _barrier in m_lstDestoryBarrier)
            {
                GetLstBarrier().Remove(_barrier);
            }
            m_lstDestoryBarrier.Clear();
        }

        TriggerGiftLogic();
    }

    // Load Monster Config;
    void LoadConfig()
    {
        //读取配置
        TextAsset _textAssetData = (TextAsset)Resources.Load("DataBase/LevelEditorData");
        CreateJsonLevelEditor _data = JsonMapper.ToObject<CreateJsonLevelEditor>(_textAssetData.text);
        for (int i = 0; i < _data.m_lstLevel.Count; i++)
        {
            TestLevel _level = _data.m_lstLevel[i];
            m_dicEditorLevel.Add(_level.levelId, _level);
        }
    }

    public void LoadParagraph(int _levelId)
    {
        // The config loads lazily on the first call only.
        if (m_dicEditorLevel.Count <= 0)
        {
            LoadConfig();
            m_iCurParagraph = 0;
        }
        // An unknown level id does nothing.
        if (m_dicEditorLevel.ContainsKey(_levelId))
        {
            m_iCurLevel = _levelId;
            // Throws if m_iCurParagraph is past the level's paragraph list.
            curParagraph = m_dicEditorLevel[_levelId].m_lstParagraph[m_iCurParagraph];
            m_fLimitPoint = (float)curParagraph.m_fLimitPoint;
            if (limitPointColObj == null)
            {
                limitPointColObj = new GameObject("limitPointColObj");
                // Created once and reused: a box with zero width on x, 10 high and 15 deep.
                limitPointColObj.AddComponent<BoxCollider>().size = new Vector3(0, 10, 15);
            }
            limitPointColObj.transform.eulerAngles = new Vector3(0, 20, 0);
            limitPointColObj.transform.position = new Vector3(m_fLimitPoint, 0, 0);

            // Each call starts a new coroutine and overwrites the stored handle, so DestroyData
            // stops only the latest one.
            createMonsterCoroutine = StartCoroutine(CreateMonsterLogic());
            CreateBarrier();
        }
    }

    //开始下一章节
    private void NextParagraph()
    {
        m_iCurParagraph++;
        // Past the last paragraph the index stays incremented and nothing more is loaded.
        if (m_iCurParagraph >= m_dicEditorLevel[m_iCurLevel].m_lstParagraph.Count)
        {
            return;
        }

        //短时间需求，提示音
        DynamicLevelData m_dyLevelData = DataCenter.Instance.Get_LevelData();
        m_dyLevelData.pIsShowAdvanceImage = true;
        DataCenter.Instance.Set_LevelData(m_dyLevelData);

        // Reloads the same level with the incremented index, spawning the next paragraph.
        LoadParagraph(m_iCurLevel);
        SingletonNoMono<CameraManager>.Instance.AdjustCamera();
        if(nextParagraphCallBack != null)
        {
            nextParagraphCallBack();
        }
    }

    /// <summary>
    /// 创建障碍物
    /// </summary>
    public void CreateBarrier()
    {
        for(int i = 0; i < curParagraph.m_lstBarrier.Count; i ++)
        {
            TestEditorBarrier _testBarrier = curParagraph.m_lstBarrier[i];
            // The pos and angle arrays need at least three entries and are cast to float.
            Vector3 _position = new Vector3((float)_testBarrier.pos[0] , (float)_testBarrier.pos[1] , (float)_testBarrier.pos[2]);
            Vector3 _angle = new Vector3((float)_testBarrier.angle[0] , (float)_testBarrier.angle[1] , (float)_testBarrier.angle[2]);
            // Barrier stats come from the MonsterData table, keyed by barrierId.
            MonsterData _data = MonsterData.SetKeyGetData(_testBarrier.barrierId);

            GameObject _object = SingletonNoMono<ResourceManager>.Instance.CreateGameObject("Prefabs/Barrier/" + _data.model);
            _object.transform.position = _position;
            _object.transform.eulerAngles = _angle;
            Barrier _barrier = _object.GetComponent<Barrier>();
            _barrier.SetData(_data);
            m_lstBarrier.Add(_barrier);
        }
    }

    /// <summary>
    /// 怪物生成逻辑
    /// </summary>
    private IEnumerator CreateMonsterLogic()
    {
        for (int i = 0; i < curParagraph.m_lstRound.Count; i ++)
        {
            TestRound _testRound = curParagraph.m_lstRound[i];
            // Each wait counts from the previous round's spawn: create times 2 and 3 spawn the
            // second round 5 seconds after the paragraph starts.
            yield return new WaitForSeconds((float)_testRound.m_fCreateTime);
            // Fetched once per round, changed for each monster, then written back after the round.
            DynamicLevelData _dyLevelData = DataCenter.Instance.Get_LevelData();

            foreach (TestEditorMonster _testMonster in _testRound.m_lstMonster)
            {
                // If the player is gone, the coroutine ends without setting m_bIsCheckLoadNext, so
                // no further paragraph loads.
                if (SingletonNoMono<RoleService>.Instance.GetPlayer() == null)
                    yield break;
                Vector3 _position = new Vector3((float)_testMonster.pos[0], (float)_testMonster.pos[1], (float)_testMonster.pos[2]);
                Vector3 _angle = new Vector3((float)_testMonster.angle[0], (float)_testMonster.angle[1], (float)_testMonster.angle[2]);
                MonsterData _data = MonsterData.SetKeyGetData(_testMonster.m_iMonsterId);
                if (_data == null)
                {
                    // An unknown id is skipped and the rest of the round still spawns.
                    Debug.LogError("没有这个id = " + _testMonster.m_iMonsterId);
                    continue;
                }

                GameObject _object = SingletonNoMono<ResourceManager>.Instance.CreateGameObject("Prefabs/Characters/" + _data.model);
                // A prefab named "Orc" with index 7 becomes "Orc7", the key used below in
                // pDicCreateUIHpId.
                _object.name += m_iCreateMonsterIndex;
                m_iCreateMonsterIndex++;
                _object.transform.position = _position;
                _object.transform.eulerAngles = _angle;
                Monster _monsterScript = _object.GetComponent<Monster>();
                _monsterScript.SetMonsterData(_data);
                _monsterScript.SetTargetPlayer(SingletonNoMono<RoleService>.Instance.GetPlayer().transform);
                _monsterScript.SetMonsterEditor(this);
                _monsterScript.CreateAtkSkill(_data.lstSkillId);

                Transform _monsterBirthEffect = SingletonNoMono<EffectManager>.Instance.PlayEffect(null, EffectNameDef.MONSTER_BIRTH_EFFECT, false);
                _monsterBirthEffect.transform.position = _object.transform.position;

                // Bosses show the warning and the boss HP bar instead of being added to the
                // per-monster HP dictionary and m_lstOnlyMonster.
                if (_data.monsterType == MonsterTypeDef.MONSTER_BOSS)
                {
                    AudioManager.Instance.PlayAudio(AudioNameDef.WARNING, false ,true , AudioType.Sound);
                    Singleton<UIManager>.Instance.ShowPanel("WarnPanel");
                    _dyLevelData.pIsShowBossHp = true;
                    _dyLevelData.pBossSrcId = _data.model;
                }
                else
                {
                    _dyLevelData.pDicCreateUIHpId.Add(_object.name, _object);
                    m_lstOnlyMonster.Add(_monsterScript);
                }
                m_lstMonster.Add(_monsterScript);
            }

            DataCenter.Instance.Set_LevelData(_dyLevelData);
        }
        // Set when spawning ends, not when monsters die; Update waits for the list to empty.
        m_bIsCheckLoadNext = true;

        //这个是本关的最后一个章节
        if (m_iCurParagraph == m_dicEditorLevel[m_iCurLevel].m_lstParagraph.Count - 1)
        {
            LevelManage.Instance.OpenCheckLevelComplete();
        }
    }

    //创造掉落物
    public void CreateProp(int _id, Vector3 _pos)
    {
        PropData _data = PropData.SetKeyGetData(_id);
        GameObject _object = SingletonNoMono<ResourceManager>.Instance.CreateGameObject("Prefabs/Prop/" + _data.model);
        // The flight component is added at runtime and given this instance for callbacks.
        PropParabola _propScript = _object.AddComponent<PropParabola>();
        _propScript.loadMonsterEditor = this;
        _object.transform.parent = null;
        _object.transform.position = _pos;
        // The int overload excludes its maximum, so the yaw is 0 to 359; the float ranges below
        // include both ends.
        int _randomY = Random.Range(0, 360);
        _object.transform.eulerAngles = new Vector3(0, _randomY, 0);
        float _randomGravity = Random.Range(0.01f, 0.04f);
        float _randomSpeed = Random.Range(0.15f, 0.19f);
        float _randomDelayFly = Random.Range(0.6f, 1.5f);
        _propScript.SetData(_randomY, _randomGravity, _randomSpeed, _randomDelayFly);
        _propScript.SetPropData(_data);
        // Props are only added here and are cleared in DestroyData.
        m_lstProp.Add(_object);
    }

    public float GetLimitPoint()
    {
        return m_fLimitPoint;
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers change this instance's state.
    /// </summary>
    public List<Monster> GetLstMonster()
    {
        return m_lstMonster;
    }

    /// <summary>
    /// Queued only; Update removes it from m_lstMonster.
    /// </summary>
    public void AddDestoryMonster(Monster _monster)
    {
        m_lstDestoryMonster.Add(_monster);
    }

    public List<Monster> GetLstOnlyMonster()
    {
        return m_lstOnlyMonster;
    }

    public List<Barrier> GetLstBarrier()
    {
        return m_lstBarrier;
    }

    public void AddDestoryBarrier(Barrier _barrier)
    {
        m_lstDestoryBarrier.Add(_barrier);
    }

    public List<GameObject> GetLstProp()
    {
        return m_lstProp;
    }

    public void SetNextParagraphCallBack(CallBack _cb)
    {
        nextParagraphCallBack = _cb;
    }


    //销毁数据
    public void DestroyData()
    {
        // Static dictionaries on Monster are shared, so they are cleared here along with this
        // instance's lists.
        Monster.s_dicMonsterController.Clear();
        Monster.s_dicResourcesEffect.Clear();
        m_bIsCheckLoadNext = false;
        DynamicLevelData _dyLevelData = DataCenter.Instance.Get_LevelData();
        _dyLevelData.pIsShowBossHp = false;
        // The battle's pickups are counted once (WinPanel); a replay (Again, Restart) starts from none.
        _dyLevelData.pGetCoins = _dyLevelData.pGetFruits = 0;
        DataCenter.Instance.Set_LevelData(_dyLevelData);
        GetLstMonster().Clear();
        GetLstBarrier().Clear();
        GetLstOnlyMonster().Clear();
        GetLstProp().Clear();
        if (createMonsterCoroutine != null)
        {
            // Stops spawning so no monster is created after the lists are cleared.
            StopCoroutine(createMonsterCoroutine);
            createMonsterCoroutine = null;
        }
        mInstance = null;
    }

    /// <summary>
    /// 触发领取礼包
    /// </summary>
    private void TriggerGiftLogic()
    {
        if (SingletonNoMono<RoleService>.Instance.GetPlayer() == null)
            return;

        // Trigger positions come from the LevelData of the player's current level config id.
        List<float> _giftList = LevelData.SetKeyGetData(DataCenter.Instance.Get_PlayerData().pLevelConfigId).lstTriggerGiftPosX;
        // if level isn't have config player's withdraw null.
        if (_giftList.Count < 2)
            return;

        // Each stage fires once: the order advances whether or not ShowGift returns true, but the
        // game is paused and the gift object moved only when it does.
        switch (m_iTriggerGiftOrder)
        {
            case 0:
                // Thresholds are negated: a config value of 10 fires once the player's x is at or
                // below -10.
                if (SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position.x <= -_giftList[0])
                {
                    if (SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.战斗界面, -1, DataCenter.Instance.Get_PlayerData().pLevelConfigId))
                    {
                        SingletonNoMono<GameSceneManager>.Instance.TimeStop();
                        SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(false);
                        // The gift object moves on to the second position, -20.
                        CreateTriggerGift(true, m_fTriggerGift2X);
                    }
                    m_iTriggerGiftOrder++;
                }
                break;
            case 1:
                if (SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position.x <= -_giftList[1])
                {
                    if (SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.战斗界面, -1, DataCenter.Instance.Get_PlayerData().pLevelConfigId))
                    {
                        SingletonNoMono<GameSceneManager>.Instance.TimeStop();
                        SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(false);
                        // After the second gift the object is hidden and moved to x 0.
                        CreateTriggerGift(false);
                    }
                    m_iTriggerGiftOrder++;
                }
                break;
        }
    }

    /// <summary>
    /// 创建触发礼包物体
    /// </summary>
    private void CreateTriggerGift(bool _active, float _x = 0)
    {
        // The gift object is created once and then only shown, hidden or moved.
        if (triggerGiftObj == null)
        {
            string path = "Prefabs/Prop/DL_Lihe";
            triggerGiftObj = SingletonNoMono<ResourceManager>.Instance.CreateGameObject(path);
        }
        triggerGiftObj.SetActive(_active);
        triggerGiftObj.transform.position = new Vector3(_x , 0 , -2);
    }
}
