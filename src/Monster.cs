/*
 * Drives an enemy character on every physics step. A state machine moves it between patrol around
 * its spawn point, chasing a target, attacking and returning home, while a hit state plays a
 * knockback and a strike clip before handing control back to chasing. Attacks are picked at random
 * from skill components built by CreateAtkSkill from table data. The player is damaged when the
 * box checker lists them while a strike is armed. Damage goes through Strike and SubHp, which
 * write shared level data in DataCenter; death clears effects, spawns drops and destroys the
 * object after a delay. SetMonsterData has to run before CreateAtkSkill and before any hit,
 * because both read m_MonsterData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class Monster : Role
{
    /// <summary>
    /// Legacy Animation clip names; Strike picks Behit1 for strike type 1 and Behit2 for any other
    /// type.
    /// </summary>
    public const string ANIM_RUN = "Run";
    public const string ANIM_WALK = "Walk";
    public const string ANIM_IDLE = "Idle";
    public const string ANIM_DIE = "Die";
    public const string ANIM_STRIKE1 = "Behit1";
    public const string ANIM_STRIKE2 = "Behit2";

    /// <summary>
    /// AIStateLogic advances these states only while a target player is set; Wait does nothing
    /// until something calls SetAIState.
    /// </summary>
    public enum AIState
    {
        Wait,
        Idle,
        Attack,
        Trace,
        Return,
        Patrol,
    }

    /// <summary>
    /// Patrol alternates between standing for m_fPatrilWaitTime seconds and walking straight ahead
    /// for m_fPatrilMoveTime seconds.
    /// </summary>
    enum PatrolState
    {
        Wait,
        Move
    }

    /// <summary>
    /// Distance per physics step passed to CharacterMove, not scaled by time; SetMonsterData
    /// replaces it with the data's runSpeed.
    /// </summary>
    public float m_fMoveSpeed = 0.04f;
    public CharacterController characterController;
    public Animation animation;
    public Transform model;
    public RoleAtkColliderCheck atkColliderBox;
    public RoleAtkColliderCheck atkColliderSphere;
    /// <summary>
    /// Replaced by CreateAtkSkill and indexed by m_iCurAtkType in both AIAttackLogic and
    /// AtkColDispose.
    /// </summary>
    public List<BossSkillBase> m_lstMonsterAtk;
    public Transform m_TranAtkEffect;
    public RendererHelp rendererHelp;
    public ModelChangeSkin modelChangeSkin;

    public bool m_bIsAtkCompleteRemoveEff = false;//某些技能因为逻辑或者表现比较单一是否可以直接删除特效。

    /// <summary>
    /// Index into m_lstMonsterAtk, drawn at random each time an attack starts.
    /// </summary>
    protected int m_iCurAtkType;
    protected RoleBlood roleBlood;
    PatrolState m_curPatrolState;
    float m_fCurPatrilWaitTime;
    float m_fCurPatrilMoveTime;
    /// <summary>
    /// Recorded in Start; it is the centre of patrol and the target of the Return state.
    /// </summary>
    Vector3 m_Vec3ReturnPoint;

    float m_fPatrilWaitTime = 2f;
    float m_fPatrilMoveTime = 1f;
    protected float m_fPatrolDis = 2.2f;
    protected float m_fAtkDis = 1.5f;
    /// <summary>
    /// OnInit lowers this to 3.5; it is both the distance that starts a chase and the distance that
    /// ends one.
    /// </summary>
    protected float m_fTraceDis = 8f;
    /// <summary>
    /// Seconds between attacks, redrawn from 1 to 3 after each attack starts.
    /// </summary>
    protected float m_fAtkFrequency = 2.5f;
    /// <summary>
    /// Set equal to m_fAtkFrequency in OnInit, so the first attack can start on the first Attack
    /// step.
    /// </summary>
    protected float m_fAtkFrequencyTime;
    /// <summary>
    /// True from the start of an attack until its skill reports finished, the monster is hit, or
    /// the target leaves range; while true the cooldown does not advance.
    /// </summary>
    protected bool m_bIsStartAtk;
    /// <summary>
    /// Arms a single hit per attack: AtkColDispose deals damage only while it is true and clears it
    /// as soon as the box checker lists any object.
    /// </summary>
    protected bool m_bIsOnlyAtkStrike = false;

    public AIState mCurAIState { get; private set; }
    public Transform targetPlayer { get; private set; }

    MonsterPropertyData m_MonsterProperty;
    /// <summary>
    /// Strike clip picked by Strike; the STRAKE branch of FixedUpdate waits on it.
    /// </summary>
    string m_strStrikeAnim = string.Empty;

    LoadMonsterEditor m_loadMonsterEditor;
    protected MonsterData m_MonsterData;
    /// <summary>
    /// Picks the knockback direction in RepelStateLogic: along the player's heading turned by -90
    /// degrees when true, straight back from the monster's facing when false.
    /// </summary>
    private bool m_bIsStrikeNormalAtk = false;

    bool m_bIsCompleteStrikeAnim = false;//是否播放完受击动画
    float m_fRepelSpeed = 0.05f;//受击后退速度
    /// <summary>
    /// Each hit overwrites this through SetRepelState with half the strike clip's length.
    /// </summary>
    float m_fRepelTime = 0.2f;		//受击后退时间

    /// <summary>
    /// SetAIState plays a clip, so animation has to be assigned before this runs. The 100 HP blood
    /// here lasts until SetMonsterData replaces it.
    /// </summary>
    protected override void OnInit()
    {
        SetAIState(AIState.Patrol);
        m_fTraceDis = 3.5f;
        roleBlood = new RoleBlood(100);
        IntAtkCollider();
        ActiveAtkCollider(false);

        // A random cooldown from 1 to 3 seconds, so monsters spawned together do not attack in
        // step.
        m_fAtkFrequency = UnityEngine.Random.Range(1f, 3f);
        m_fAtkFrequencyTime = m_fAtkFrequency;
        m_bIsStartAtk = false;

        // Root for floating damage numbers, one unit above the monster. Its two Text children are
        // emptied and then serve as templates that CritHarm and NormalHarm clone.
        m_HarmWordRoot = SingletonNoMono<ResourceManager>.Instance.CreateGameObject("Prefabs/Misc/Harm", transform).transform;
        m_HarmWordRoot.SetParent(transform);
        m_HarmWordRoot.localPosition = Vector3.up;

        m_NormalHarmTxt = m_HarmWordRoot.Find("Text").GetComponent<Text>();
        m_NormalHarmTxt.text = string.Empty;
        m_CritHarmTxt = m_HarmWordRoot.Find("TextCrit").GetComponent<Text>();
        m_CritHarmTxt.text = string.Empty;

        m_PlayingNormalHarmAnimList = new List<Animation>();
        m_StoppedNormalHarmAnimList = new List<Animation>();
        m_PlayingCritHarmAnimList = new List<Animation>();
        m_StoppedCritHarmAnimList = new List<Animation>();
    }

    /// <summary>
    /// Limits both attack checkers to objects tagged "Player"; a checker that is not assigned is
    /// skipped.
    /// </summary>
    protected void IntAtkCollider()
    {
        if (atkColliderBox != null)
        {
            atkColliderBox.SetChackTag(new List<string> { "Player" });//设置监听的目标
        }

        if (atkColliderSphere != null)
        {
            atkColliderSphere.SetChackTag(new List<string> { "Player" });
        }

    }

    /// <summary>
    /// Reads the position at the object's first frame, after any placement done during spawn.
    /// </summary>
    void Start()
    {
        m_Vec3ReturnPoint = gameObject.transform.position;
        
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so every timer below counts
    /// physics time. The model turn, hit checks and damage text orientation run in every state,
    /// including death.
    /// </summary>
    void FixedUpdate()
    {
        // X strikes every monster down: a debug build's key only.
        if (AndroidCaller.Instance.GameUseFor == AndroidCaller.GameUse.GAME_USE_FOR_DEBUG && Input.GetKeyDown(KeyCode.X))
        {
            Strike(15000, 2, 0, true);
        }

        switch (this.behaviour)
        {

            case BehaviourType.DEATH://死亡
                break;

            case BehaviourType.STRAKE://受击
                // Returns true once the knockback time has run out and IStrikeAnim is not holding
                // the clip.
                bool bIsCompleteRepel = RepelStateLogic();
                if (CheckAnimComplete(m_strStrikeAnim))
                {
                    m_bIsCompleteStrikeAnim = true;
                }

                // The first test uses a flag latched when the strike clip reached its last two
                // frames. The second covers a clip that stopped playing before that frame was
                // seen.
                if ((bIsCompleteRepel && m_bIsCompleteStrikeAnim)
                    || (bIsCompleteRepel && !animation.IsPlaying(m_strStrikeAnim)))
                {
                    SetBehaviour(BehaviourType.IDLE);
                    // A hit monster resumes the chase rather than the state it was in before the
                    // hit.
                    SetAIState(AIState.Trace);
                    m_bIsCompleteStrikeAnim = false;
                }

                break;

            default:
                AIStateLogic();
                break;
        }

        LerpRotLogic();
        AtkColDispose();

        if (null != m_HarmWordRoot)
        {
            // The root is a child of this transform, so a local yaw of 540 - y gives a world yaw
            // of y + 540 - y = 540, which is 180 degrees. The numbers keep facing one world
            // direction however the monster turns.
            m_HarmWordRoot.transform.localEulerAngles = new Vector3(0, 540 - transform.localEulerAngles.y, 0);
        }
    }

    /// <summary>
    /// Does nothing while there is no target. Distances are always measured from the root to the
    /// target's position.
    /// </summary>
    void AIStateLogic()
    {
        if (IsBehaviourDeath())
            return;

        if (targetPlayer != null)
        {
            if (!m_bIsStartAtk)//在攻击攻击的过程中就不继续走攻击间隔时间了
                m_fAtkFrequencyTime += Time.deltaTime;

            switch (mCurAIState)
            {
                case AIState.Wait:
                    break;

                case AIState.Idle:
                    #region 休闲待机

                    //进入追踪状态
                    if (Vector3.Distance(transform.position, GetTargetPlayerPos()) < m_fTraceDis)
                    {
                        SetAIState(AIState.Trace);
                    }
                    #endregion
                    break;

                case AIState.Attack:
                    #region 攻击

                    AIAttackLogic();

                    #endregion
                    break;

                case AIState.Patrol:
                    #region 巡逻

                    switch (m_curPatrolState)
                    {
                        case PatrolState.Wait:
                            m_fCurPatrilWaitTime += Time.deltaTime;

                            //切换巡逻移动状态
                            if (m_fCurPatrilWaitTime >= m_fPatrilWaitTime)
                            {
                                m_fCurPatrilWaitTime = 0;
                                m_curPatrolState = PatrolState.Move;
                                // Next walk lasts 0.5 to 2 seconds.
                                m_fPatrilMoveTime = UnityEngine.Random.Range(0.5f, 2f);
                                MoveAnim();

                                // Past 2.2 units from spawn, the monster faces home with up to 30
                                // degrees of jitter, so patrol drifts back. For example, home at
                                // yaw 90 gives a heading between 60 and 120. Closer in, any
                                // heading is picked.
                                if (Vector3.Distance(transform.position, m_Vec3ReturnPoint) > m_fPatrolDis)
                                {
                                    transform.LookAt(m_Vec3ReturnPoint);
                                    float rotY = UnityEngine.Random.Range(transform.eulerAngles.y - 30f, transform.eulerAngles.y + 30f);
                                    transform.eulerAngles = new Vector3(0f, rotY, 0f);
                                }

                                else
                                {
                                    transform.eulerAngles = new Vector3(0f, UnityEngine.Random.Range(0f, 360f), 0f);
                                }
                            }

                            break;

                        case PatrolState.Move:
                            CharacterMove(m_fMoveSpeed);

                            bool bIsReturn = false;//是否返回等待状态

                            m_fCurPatrilMoveTime += Time.deltaTime;

                            if (m_fCurPatrilMoveTime >= m_fPatrilMoveTime)
                            {
                                bIsReturn = true;
                            }

                            //返回等待状态
                            if (bIsReturn)
                            {
                                animation.Play(ANIM_IDLE);
                                m_fCurPatrilMoveTime = 0;
                                // Next wait lasts 0 to 3 seconds.
                                m_fPatrilWaitTime = UnityEngine.Random.Range(0f, 3f);
                                m_curPatrolState = PatrolState.Wait;
                            }

                            break;
                    }

                    //进入追踪状态
                    if (Vector3.Distance(transform.position, GetTargetPlayerPos()) < m_fTraceDis)
                    {
                        SetAIState(AIState.Trace);
                    }
                    #endregion
                    break;

                case AIState.Trace:
                    #region 追踪
                    // The step uses the facing from the previous step, because CorrectLootAtDir
                    // turns the root after it.
                    CharacterMove(m_fMoveSpeed);
                    // The model's yaw is captured before the root snaps toward the target. A 0.3 s
                    // turn then starts from it and restarts each Trace step, so the model keeps
                    // easing after the root.
                    Vector3 vecModelForm = model.transform.eulerAngles;
                    vecModelForm.x = 0;
                    vecModelForm.z = 0;
                    CorrectLootAtDir();
                    m_fLerpRotTime = 0;
                    Vector3 vecmodelTo = transform.eulerAngles;
                    vecmodelTo.x = 0;
                    vecmodelTo.z = 0;
                    StarLerpRotLogic(vecModelForm, vecmodelTo, 0.3f);

                    // Both range checks run. With the default distances (attack 1.5, chase 3.5), a
                    // target 1.0 away starts an attack and one 4.0 away sends the monster home.
                    if (Vector3.Distance(transform.position, GetTargetPlayerPos()) < m_fAtkDis)
                    {
                        SetAIState(AIState.Attack);
                    }

                    if (Vector3.Distance(transform.position, GetTargetPlayerPos()) > m_fTraceDis)
                    {
                        SetAIState(AIState.Return);
                    }


                    #endregion
                    break;

                case AIState.Return:
                    #region 返回
                    // Moves along the heading set once when Return began; the root is not re-aimed
                    // on later steps.
                    CharacterMove(m_fMoveSpeed);
                    
                    // The arrival radius is always wider than one step: 0.04 + 0.5 = 0.54 units at
                    // the default speed.
                    if (Vector3.Distance(transform.position, m_Vec3ReturnPoint) <= (m_fMoveSpeed + 0.5f))
                    {
                        SetAIState(AIState.Patrol);
                    }

                    // Tested after arrival, so a target in range wins over Patrol in the same
                    // step.
                    if (Vector3.Distance(transform.position, this.GetTargetPlayerPos()) < m_fTraceDis)
                    {
                        SetAIState(AIState.Trace);
                    }

                    #endregion
                    break;
            }
        }
    }

    /// <summary>
    /// Sets the state and plays the clip for its start. Entering Patrol resets both timers, so
    /// patrol always begins with a 0 to 3 second wait.
    /// </summary>
    public void SetAIState(AIState _state)
    {
        mCurAIState = _state;

        switch (mCurAIState)
        {
            case AIState.Patrol:
                m_curPatrolState = PatrolState.Wait;
                m_fCurPatrilWaitTime = 0;
                m_fPatrilWaitTime = UnityEngine.Random.Range(0f, 3f);
                m_fCurPatrilMoveTime = 0;
                m_fPatrilMoveTime = UnityEngine.Random.Range(0.5f, 2f);
                animation.Play(ANIM_IDLE);
                break;

            case AIState.Wait:
            case AIState.Idle:
                animation.Play(ANIM_IDLE);
                break;

            case AIState.Attack:
                // Attack starts on the idle clip; AIAttackLogic checks for Idle before it may
                // break off toward Trace.
                animation.Play(ANIM_IDLE);
                break;

            case AIState.Trace:
                MoveAnim();
                break;

            case AIState.Return:
                MoveAnim();
                // The root snaps to face home at once, and the model turns from its old yaw over
                // 0.3 s.
                Vector3 vecModelForm = model.transform.eulerAngles;
                transform.LookAt(m_Vec3ReturnPoint);
                m_fLerpRotTime = 0;
                Vector3 vecmodelTo = transform.eulerAngles;
                vecmodelTo.x = 0;
                vecmodelTo.z = 0;
                StarLerpRotLogic(vecModelForm, vecmodelTo, 0.3f);
                break;

        }

    }

	/// <summary>  
	/// 修正朝向  
	/// </summary>  
	public void CorrectLootAtDir()
    {
		//修正x轴及z轴的朝向【如果这里不修正模型变成了180度的朝向，那么这个函数就有问题，并导致走路动画为倒退】
        transform.LookAt(targetPlayer.transform);
        Vector3 vec = transform.eulerAngles;
        vec.x = vec.z;
        transform.eulerAngles = vec;
    }

    /// <summary>
    /// Moves along the root's forward axis through the CharacterController, so collisions apply,
    /// then pins height to m_fGround. A negative distance moves backward, which knockback uses.
    /// </summary>
    public void CharacterMove(float _moveSpeed)
    {
        characterController.Move(characterController.transform.rotation * new Vector3(0f, 0f, _moveSpeed));
        Vector3 vec = gameObject.transform.position;
        gameObject.transform.position = new Vector3(vec.x, m_fGround, vec.z);
    }

    /// <summary>
    /// Subclasses can override this. It starts a skill when the cooldown has elapsed and polls the
    /// current skill each step. It resets attack state when the skill finishes and hands back to
    /// Trace when the target is out of reach.
    /// </summary>
    public virtual void AIAttackLogic()
    {
        if (SingletonNoMono<RoleService>.Instance.GetPlayer() != null)
        {
            if (SingletonNoMono<RoleService>.Instance.GetPlayer().behaviour == BehaviourType.DEATH)//玩家死亡了
                return;
        }

        if (IsBehaviourDeath())
        {
            return;
        }

        // With a 2.0 s cooldown and a 0.02 s fixed step, about 100 Attack steps pass between
        // attacks.
        if (m_fAtkFrequencyTime >= m_fAtkFrequency)
        {
            CorrectLootAtDir();
            m_fAtkFrequency = UnityEngine.Random.Range(1f, 3f);
            m_fAtkFrequencyTime = 0f;
            m_bIsOnlyAtkStrike = true;
            m_bIsStartAtk = true;
            // The integer Random.Range excludes its upper bound, so any skill index can come up.
            // m_lstMonsterAtk must hold at least one skill here.
            m_iCurAtkType = UnityEngine.Random.Range(0, m_lstMonsterAtk.Count);
            CreateEff(m_lstMonsterAtk[m_iCurAtkType].m_iEffId, m_TranAtkEffect);
            m_lstMonsterAtk[m_iCurAtkType].StartAtk();
            MonsterAudioManger.Instance.PlayAudio(AudioNameDef.ATTACK3, true);
        }

        // Runs on every Attack step, between attacks too, for the skill last chosen; before the
        // first pick that is index 0.
        bool bIsAtkFinish = m_lstMonsterAtk[m_iCurAtkType].Logic();
        if (bIsAtkFinish)
        {
            animation.Play(ANIM_IDLE);
            m_bIsStartAtk = false;
            ActiveAtkCollider(false);
            // Contacts left in the checkers are cleared, so they cannot count toward the next
            // attack.
            if (atkColliderSphere != null)
            {
                atkColliderSphere.GetColObject().Clear();
            }

            if (atkColliderBox != null)
            {
                atkColliderBox.GetColObject().Clear();
            }

            m_bIsOnlyAtkStrike = false;

            if (m_bIsAtkCompleteRemoveEff)//技能攻击后删除技能特效
            {
                DestoryEff(m_lstMonsterAtk[m_iCurAtkType].m_iEffId);
            }
        }

        //超出攻击距离时切换到追踪模式
        if (Vector3.Distance(transform.position, GetTargetPlayerPos()) > m_fAtkDis && ChackAnimPlaying("Idle"))
        {
            SetAIState(AIState.Trace);
            m_bIsStartAtk = false;
            ActiveAtkCollider(false);
        }
    }

    /// <summary>
    /// Reads only the box checker. Every listed entry that is the player deals the current skill's
    /// damage and plays its hit effect half a unit above the player. The list is then cleared and
    /// the strike disarmed.
    /// </summary>
    protected virtual void AtkColDispose()
    {
        if (SingletonNoMono<RoleService>.Instance.GetPlayer() != null && m_bIsOnlyAtkStrike)
        {
            BossSkillBase curAtk = m_lstMonsterAtk[m_iCurAtkType];

            //box
            if (atkColliderBox != null)
            {
              
                for (int i = 0; i < atkColliderBox.GetColObject().Count; i++)
                {
                    if (atkColliderBox.GetColObject()[i].gameObject == SingletonNoMono<RoleService>.Instance.GetPlayer().gameObject)
                    {
                        // Direction code from the monster's yaw: yaw 90 gives 0, yaw 270 gives 1.
                        int iAtkDir = (transform.localEulerAngles.y <= 180) ? 0 : 1;
                        SingletonNoMono<RoleService>.Instance.GetPlayer().Strike((int)curAtk.m_fAtk, curAtk.m_iStrikeType, iAtkDir, true);
                        CreateEff(curAtk.m_iHitEffectId, null, SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position + new Vector3(0f, 0.5f, 0f));
                    }
                }
                if (atkColliderBox.GetColObject().Count > 0)
                {
                    atkColliderBox.GetColObject().Clear();
                    m_bIsOnlyAtkStrike = false;
                }
            }
        }
    }

    /// <summary>
    /// Start and end yaw of the model turn run by LerpRotLogic.
    /// </summary>
    Vector3 m_Vec3LerpRotForm; Vector3 m_Vec3LerpRotTo;
    /// <summary>
    /// Adds 360 to one end when the turn crosses north, so it goes the short way. From 350 to 10
    /// becomes 350 to 370, a 20 degree turn instead of 340. From 10 to 350 becomes 370 to 350.
    /// </summary>
    private void StarLerpRotLogic(Vector3 _form, Vector3 _to, float _lerpNeedTime)
    {
        m_fLerpRotNeedTime = _lerpNeedTime;
        m_fLerpRotTime = 0;
        m_bStarLerpRot = true;
        this.m_Vec3LerpRotForm = _form;
        this.m_Vec3LerpRotTo = _to;
        if ((m_Vec3LerpRotForm.y > 270f && m_Vec3LerpRotForm.y <= 360f) && (m_Vec3LerpRotTo.y >= 0 && m_Vec3LerpRotTo.y < 90f))
        {
            m_Vec3LerpRotTo = m_Vec3LerpRotTo + new Vector3(0, 360, 0);
        }
        if ((m_Vec3LerpRotTo.y > 270f && m_Vec3LerpRotTo.y <= 360f) && (m_Vec3LerpRotForm.y >= 0 && m_Vec3LerpRotForm.y < 90f))
        {
            m_Vec3LerpRotForm = m_Vec3LerpRotForm + new Vector3(0, 360, 0);
        }
    }

    float m_fLerpRotTime;
    float m_fLerpRotNeedTime;
    bool m_bStarLerpRot;

    /// <summary>
    /// Progress grows by deltaTime / duration. A 0.3 s turn at a 0.02 s step gains about 0.067 per
    /// step and ends after 15 steps. Vector3.Slerp clamps progress at 1.
    /// </summary>
    private void LerpRotLogic()
    {
        if (m_bStarLerpRot)
        {
            float progressPerSecond = 1f / m_fLerpRotNeedTime;
            m_fLerpRotTime += Time.deltaTime * progressPerSecond;
            model.transform.eulerAngles = Vector3.Slerp(m_Vec3LerpRotForm, m_Vec3LerpRotTo, m_fLerpRotTime);

            if (m_fLerpRotTime >= 1)
            {
                m_bStarLerpRot = false;
            }
        }
    }

    /// <summary>
    /// Shows or hides both checker objects; an unassigned one is skipped.
    /// </summary>
    public void ActiveAtkCollider(bool _active)
    {
        if (atkColliderBox != null)
        {
            atkColliderBox.gameObject.SetActive(_active);
        }

        if (atkColliderSphere != null)
        {
            atkColliderSphere.gameObject.SetActive(_active);
        }
    }

    /// <summary>
    /// Shared by every monster and keyed by GameObject; death removes this monster's entry.
    /// </summary>
    public static Dictionary<GameObject, Monster> s_dicMonsterController = new Dictionary<GameObject, Monster>();
    public static Dictionary<int, UnityEngine.Object> s_dicResourcesEffect = new Dictionary<int, UnityEngine.Object>();

    public void SetTargetPlayer(Transform _tranPlayer)
    {
        targetPlayer = _tranPlayer;
    }

    /// <summary>
    /// With no target this returns the monster's own position, so every distance reads 0.
    /// </summary>
    protected Vector3 GetTargetPlayerPos()
    {
        if (targetPlayer != null)
            return targetPlayer.position;
        return transform.position;
    }

    public void SetMonsterPropertyData(MonsterPropertyData data)
    {
        m_MonsterProperty = data;
    }

    public MonsterPropertyData GetMonsterPropertyData()
    {
        return m_MonsterProperty;
    }

    /// <summary>
    /// True while the clip plays and is before its last two frames. A 30-frame clip gives true for
    /// frames 0 to 28.
    /// </summary>
    public bool ChackAnimPlaying(string _animName)
    {
        if (animation.IsPlaying(_animName))
        {
            int iCurFrame = GetCurFrame(_animName);
            if (iCurFrame <= (GetTotalFrame(_animName) - 2))
                return true;
        }
        return false;
    }

    /// <summary>
    /// True from two frames before the clip's end: frames 28 and up of a 30-frame clip.
    /// </summary>
    public bool CheckAnimComplete(string _animName)
    {
        if (animation.IsPlaying(_animName))
        {
            int iCurFrame = GetCurFrame(_animName);
            if (iCurFrame >= (GetTotalFrame(_animName) - 2))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Stores the behaviour; only DEATH has side effects. Death needs SetMonsterEditor to have been
    /// called, and needs a "&lt;playerSrcId&gt;_Behit" entry in the global data.
    /// </summary>
    void SetBehaviour(int _behaviour)
    {
        this.behaviour = _behaviour;
        switch (behaviour)
        {
            case BehaviourType.DEATH://死亡
                {
                    //关闭动画
                    animation.Stop();

                    //销毁特效
                    DestoryAllEff();
                    
                    // With the controller off, the body no longer blocks movement, and the DEATH
                    // branch of FixedUpdate moves nothing.
                    characterController.enabled = false;

                    animation.Play(ANIM_DIE);
                    StartCoroutine(DelayedCreateAward());
                    StartCoroutine(DelayedDestory());

                    string strSrcId = string.Format("{0}_Behit", DataCenter.Instance.Get_LevelData().pPlayerSrcId);
                    string effectId = GlobalData.GetGlobalDataDic()[strSrcId].value;
                    Transform tran = SingletonNoMono<EffectManager>.Instance.PlayEffect(null, effectId, false, false, Vector3.zero);
                    tran.transform.localEulerAngles = Vector3.zero;
                    tran.transform.position = transform.position;

                    m_loadMonsterEditor.AddDestoryMonster(this);
                    if (s_dicMonsterController.ContainsKey(gameObject))
                    {
                        s_dicMonsterController.Remove(gameObject);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// WaitForSeconds(0) defers the drops by at least one frame. Each award id spawns at the
    /// monster's position, then once more 0.3 s later when the player's double-drop flag is set. An
    /// empty list spawns nothing.
    /// </summary>
    IEnumerator DelayedCreateAward()
    {
        yield return new WaitForSeconds(0f);
        List<int> lstAwardId = m_MonsterData.lstAwardId;
        for (int i = 0; i < lstAwardId.Count; i++)
        {
            int id = lstAwardId[i];
			LoadMonsterEditor.Instance.CreateProp(id,this.transform.position);
        }

        yield return new WaitForSeconds(0.30f);

        if (DataCenter.Instance.Get_PlayerData().pDropDouble)
        {
            for (int i = 0; i < lstAwardId.Count; i++)
            {
                int id = lstAwardId[i];
                LoadMonsterEditor.Instance.CreateProp(id, this.transform.position);
            }
        }
    }

    /// <summary>
    /// Boss hits write current and max HP; the head icon goes to state 2 at or below 30 percent.
    /// With max 1000, HP 300 gives 2 and 301 gives 1. Other monsters store an HP ratio under their
    /// object name, and later hits do not change an existing entry. Returns true after death has
    /// been triggered.
    /// </summary>
    public bool SubHp(float _subHp)
    {
        roleBlood.SubHp(_subHp);
        var levelData = DataCenter.Instance.Get_LevelData();

        if (IsBossMonster())
        {
            levelData.pBossCurHp = roleBlood.GetHp();
            levelData.pBossMaxHp = roleBlood.GetMaxHp();
            levelData.pBossHeadIconState = 1;
            
            if (roleBlood.GetHp() <= (roleBlood.GetMaxHp() * 0.3f))
            {
                levelData.pBossHeadIconState = 2;//危险状态
            }

        }
        else
        {
            if (!levelData.pDicChangeUIHpId.ContainsKey(gameObject.name))
                levelData.pDicChangeUIHpId.Add(gameObject.name, roleBlood.GetHp() / roleBlood.GetMaxHp());
        }
        DataCenter.Instance.Set_LevelData(levelData);

        if (roleBlood.GetHp() <= 0)
        {
            SetBehaviour(BehaviourType.DEATH);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Needs a child named "Shadow". The boss HP bar flag or the UI id queue is updated at once.
    /// The object is destroyed in the callback given to MaterialSetAlpha, which starts one second
    /// later.
    /// </summary>
    IEnumerator DelayedDestory()
    {
        //待死亡动画表现出来后再执行删除动作
        transform.Find("Shadow").gameObject.SetActive(false);
        DynamicLevelData levelData = DataCenter.Instance.Get_LevelData();
        if (m_MonsterData.monsterType == MonsterTypeDef.MONSTER_BOSS)
        {
            levelData.pIsShowBossHp = false;
        }
        else
        {
            levelData.pLstDestroyUIHpId.Add(gameObject.name);
        }
        DataCenter.Instance.Set_LevelData(levelData);

        yield return new WaitForSeconds(1.0f);
        
        if (modelChangeSkin != null)
        {
            StartCoroutine(modelChangeSkin. MaterialSetAlpha(()=>
            {
                Destroy(gameObject);
            }));
        }
    }

    /// <summary>
    /// Restarts the knockback timer with a new duration.
    /// </summary>
    public void SetRepelState(float _needTime)
    {
        m_fRepelTime = _needTime;
        m_fCurRepelTime = 0;
    }

    float m_fCurRepelTime;
    /// <summary>
    /// True while IStrikeAnim holds the strike clip; knockback pauses for that time.
    /// </summary>
    bool m_bIsReturnRepelLogic = false;

    /// <summary>
    /// Returns false while paused or still moving. The timer is clamped at its limit, so once it
    /// runs out, each later call returns true until SetRepelState restarts it. At 0.05 units per
    /// step, a 0.2 s knockback at a 0.02 s step pushes 10 steps, 0.5 units.
    /// </summary>
    bool RepelStateLogic()
    {
        if (m_bIsReturnRepelLogic)
        {
            return false;
        }

        if (m_fCurRepelTime < m_fRepelTime)
        {
            if (m_bIsStrikeNormalAtk)
            {
                // The push runs along the player's yaw minus 90 degrees, the player's left side.
                Quaternion rotation = Quaternion.Euler(SingletonNoMono<RoleService>.Instance.GetPlayer().transform.eulerAngles + new Vector3(0f, -90f, 0f));
                characterController.Move(rotation * new Vector3(0f, 0f, m_fRepelSpeed));
                Vector3 vec = gameObject.transform.position;
                gameObject.transform.position = new Vector3(vec.x, m_fGround, vec.z);
            }
            else
            {
                CharacterMove(-m_fRepelSpeed);
            }

            m_fCurRepelTime += Time.deltaTime;
            if (m_fCurRepelTime >= m_fRepelTime)
            {
                m_fCurRepelTime = m_fRepelTime;
            }

            return false;
        }

        return true;
    }

    public void SetMonsterEditor(LoadMonsterEditor _loadMonsterEditor)
    {
        m_loadMonsterEditor = _loadMonsterEditor;
    }

    /// <summary>
    /// Subclasses can override the clip used when moving.
    /// </summary>
    public virtual void MoveAnim()
    {
        animation.Play(ANIM_RUN);
    }


    /// <param name="strikeType">攻击类型</param>
    /// <param name="atkDir">0,1,2</param>
    public override bool Strike(int hp, int strikeType, int atkDir, bool isNormalAtk)
    {
        if (!IsBehaviourDeath())
        {
            MonsterAudioManger.Instance.PlayAudio(AudioNameDef.HURT, true);
            rendererHelp.SetCharacterColor(1f);
            m_bIsStrikeNormalAtk = isNormalAtk;

            if (!SubHp(hp))
            {
                DestoryAllEff();
                if (strikeType == 1)
                {
                    m_strStrikeAnim = ANIM_STRIKE1;
                    animation.Stop();
                } else {
                    m_strStrikeAnim = ANIM_STRIKE2;
                    CreateEff(EffectNameDef.FALL_EFFECT, transform);
                    StartCoroutine(DelayedStrikeAnim());
                }

                // Knockback lasts half the clip: a 0.8 s clip gives 0.4 s.
                SetRepelState(animation[m_strStrikeAnim].length * 0.5f);
                animation.Play(m_strStrikeAnim);

                //为了实现受击动作的时间表现
                if (strikeType == 1)
                {
                    // A running freeze is stopped first so a new hit restarts the 0.1 s hold from
                    // the clip's start.
                    if (m_StrikeAnimCoroutine != null)
                    {
                        StopCoroutine(m_StrikeAnimCoroutine);
                    }
                    m_StrikeAnimCoroutine = StartCoroutine(IStrikeAnim());
                }

                m_bIsCompleteStrikeAnim = false;
                SetBehaviour(BehaviourType.STRAKE);
                m_bIsStartAtk = false;
                ActiveAtkCollider(false);

                DynamicLevelData levelData = DataCenter.Instance.Get_LevelData();
                levelData.pIsBossBehit = true;

                string strSrcId = string.Format("{0}_Behit", levelData.pPlayerSrcId);
                string effectId = GlobalData.GetGlobalDataDic()[strSrcId].value;
                // int.Parse throws if the configured effect id is not an integer; CreateEff
                // ignores id 0.
                CreateEff(int.Parse(effectId), this.transform, new Vector3(0, 0.5f, 0));
            }
        }
        return true;
    }

    Coroutine m_StrikeAnimCoroutine;
    /// <summary>
    /// Rewinds the type 1 strike clip and holds it and the knockback still for 0.1 s, then lets
    /// both run.
    /// </summary>
    IEnumerator IStrikeAnim()
    {
        m_bIsReturnRepelLogic = true;
        animation[m_strStrikeAnim].time = 0;
        animation[m_strStrikeAnim].speed = 0;
        yield return new WaitForSeconds(0.1f);
        animation[m_strStrikeAnim].speed = 1;
        m_bIsReturnRepelLogic = false;
    }

    
    float m_fCurDelayedStrikeAnim;
    float m_fDelayedStrikeAnim = 0.25f;
    int m_iStrikeAnim2StayFrame = 26;
    int m_iStrikeAnim1StayFrame = 10;

    /// <summary>
    /// Polls once per frame until Behit2 reaches frame 26.
    /// </summary>
    IEnumerator DelayedStrikeAnim()
    {
        while (true)
        {
            int iCurFrame = GetCurFrame(ANIM_STRIKE2);
            // The first checked frame at or past 26 holds the clip there for 0.25 s, so a skipped
            // frame 26 still ends the wait.
            if (iCurFrame >= m_iStrikeAnim2StayFrame)
            {
                animation[ANIM_STRIKE2].speed = 0f;
                yield return new WaitForSeconds(m_fDelayedStrikeAnim);
                animation[ANIM_STRIKE2].speed = 1f;
                yield break;
            }
            yield return 0;
        }
    }

    /// <summary>
    /// Frame count is the frame rate times the length, truncated: 30 fps for 0.8 s gives 24.
    /// </summary>
    int GetTotalFrame(string _name)
    {
        return (int)(animation[_name].clip.frameRate * animation[_name].length);
    }

    /// <summary>
    /// normalizedTime times the frame count, truncated: 0.5 of 24 frames gives 12.
    /// </summary>
    public int GetCurFrame(string _animName)
    {
        return (int)(animation[_animName].normalizedTime * GetTotalFrame(_animName));
    }

    /// <summary>
    /// The total is held as a float so the division is not integer: frame 12 of 24 gives 0.5.
    /// </summary>
    public float GetCurNormalizedTime(int _frame, string _animName)
    {
        float iTotalFrame1 = GetTotalFrame(_animName);
        return _frame / iTotalFrame1;
    }

    /// <summary>
    /// Ping-pongs a clip between two frames by flipping its speed sign at either bound, and leaves
    /// the speed alone in between. With min 10 and max 20, frame 20 sets speed -1 and frame 10 sets
    /// it back to +1. Call it every step to keep the bounce; min &gt;= max freezes the clip.
    /// ResetAnim restores speed 1.
    /// </summary>
    public void AnimLoopPlay(string _animName, int _minFrame, int _maxFrame,float _loopTime = 1)
    {
        if (_minFrame >= _maxFrame)
        {
            animation[_animName].speed = 0;
            return;
        }

        int iCurFrame = GetCurFrame(_animName);
        if (iCurFrame >= _maxFrame)
        {
            animation[_animName].speed = -_loopTime;
        }
        else if (iCurFrame <= _minFrame)
        {
            animation[_animName].speed = _loopTime;
        }
    }

    public void ResetAnim(string _animName)
    {
        animation[_animName].speed = 1;
    }

    /// <summary>
    /// Id 0 is ignored. The effect is tracked in m_lstEff so it can be stopped later. Toggling the
    /// object off and on makes components that react to OnEnable run again.
    /// </summary>
    public void CreateEff(int _effID, Transform _tran = null,Vector3 pos = new Vector3())
    {
        if (_effID == 0)
            return;

        Transform tran = SingletonNoMono<EffectManager>.Instance.PlayEffect(_tran, _effID.ToString(), false, false, pos);
        tran.transform.localEulerAngles = Vector3.zero;
        m_lstEff.Add(tran);

        tran.gameObject.SetActive(false);
        tran.gameObject.SetActive(true);
    }

    /// <summary>
    /// Matches tracked effects whose first six name characters equal the id's text, so each tracked
    /// name must be at least six characters long. Matches are collected first and removed after the
    /// loop, because a List cannot change during foreach.
    /// </summary>
    protected void DestoryEff(int _effID)
    {
        List<Transform> lstCacheData = new List<Transform>();
        foreach (var item in m_lstEff)
        {
            string strEffId = item.name.Substring(0, 6);
            if (_effID.ToString() == strEffId)
            {
                // Only effects still parented are stopped and dropped from the list. Effects
                // already detached stay in m_lstEff.
                if (item.parent != null)
                {
                    item.parent = null;
                    SingletonNoMono<EffectManager>.Instance.StopEffect(item.name);
                    lstCacheData.Add(item);
                }
            }
        }

        foreach (var item in lstCacheData)
        {
            m_lstEff.Remove(item);
        }

    }

    /// <summary>
    /// Detaches and stops each effect that still has a parent, then empties the list of all
    /// entries, detached ones included.
    /// </summary>
    protected void DestoryAllEff()
    {
        foreach (var item in m_lstEff)
        {
            if (item.parent != null)
            {
                item.parent = null;
                SingletonNoMono<EffectManager>.Instance.StopEffect(item.name);
               
            }
        }
        m_lstEff.Clear();

    }

    private void OnDestroy()
    {
    }

     /// <summary>
     /// Effects created by CreateEff, tracked by Transform for DestoryEff and DestoryAllEff.
     /// </summary>
     private List<Transform> m_lstEff = new List<Transform>();

    /// <summary>
    /// Replaces speed, attack distance and blood, and swaps the skin when skin is 1. The stored
    /// data feeds IsBossMonster, the death drops and the damage values in CreateAtkSkill.
    /// </summary>
    public void SetMonsterData(MonsterData _data)
    {
        m_fMoveSpeed = _data.runSpeed;
        m_fAtkDis = _data.atkDis;

        roleBlood = new RoleBlood(_data.hp);
        if (_data.skin == 1)
        {
            modelChangeSkin.ChangeSkin(1);
        }

        m_MonsterData = _data;
    }

    public MonsterData GetMonsterData()
    {
        return m_MonsterData;
    }

    /// <summary>
    /// Type 0 adds a new MonsterAtkType component using the box checker. Types 1 to 3 enable a
    /// BossSkill component already on the object and pick the box for collider type 1 or the sphere
    /// for type 2. Other types, and missing components, add nothing. Damage uses lstAtk at the same
    /// index as the skill id, so lstAtk needs at least as many entries as _lstSkillID.
    /// </summary>
    public void CreateAtkSkill(List<int> _lstSkillID)
    {
        m_lstMonsterAtk = new List<BossSkillBase>();
        for (int i = 0; i < _lstSkillID.Count; i++)
        {
            MonsterSkillData monsterSkillData = MonsterSkillData.SetKeyGetData(_lstSkillID[i]);
            if (monsterSkillData != null)
            {
                BossSkillBase monsterAtk = null;
                switch (monsterSkillData.skillType)
                {
                    case 0://战士技能
                        // AddComponent adds another MonsterAtkType on each call.
                        monsterAtk = gameObject.AddComponent<MonsterAtkType>();
                        monsterAtk.useColliderCheck = atkColliderBox;
                        break;
                    case 1://鸡蛋飞上天
                        BossSkill1 bossSkill1 = gameObject.GetComponent<BossSkill1>();
                        if (bossSkill1 != null)
                        {
                            bossSkill1.enabled = true;

                            if (monsterSkillData.colliderType == 1) //矩形碰撞
                            { 
                           
                                bossSkill1.useColliderCheck = atkColliderBox;
                                

                            }
							else if(monsterSkillData.colliderType == 2)//圆形碰撞
							{
                                
                                bossSkill1.useColliderCheck = atkColliderSphere;
							}

                            bossSkill1.m_fStorageTime = monsterSkillData.storageTime;
                            monsterAtk = bossSkill1;

                        }
                        break;
                    case 2:
                        //帕拉丁冲锋技能
                        BossSkill2 bossSkill2 = gameObject.GetComponent<BossSkill2>();
                        if (bossSkill2 != null)
                        {
                            bossSkill2.enabled = true;
                            if (monsterSkillData.colliderType == 1) //矩形碰撞
                            {

                                bossSkill2.useColliderCheck = atkColliderBox;


                            }
                            else if (monsterSkillData.colliderType == 2)//圆形碰撞
                            {

                                bossSkill2.useColliderCheck = atkColliderSphere;
                            }

                            bossSkill2.m_fStorageTime = monsterSkillData.storageTime;
                            monsterAtk = bossSkill2;
                         
                        }
                        break;

                    case 3:
                        
                        //帕拉丁投掷技能
                        BossSkill3 bossSkill3 = gameObject.GetComponent<BossSkill3>();
                        if (bossSkill3 != null)
                        {
                            bossSkill3.enabled = true;

                            if (monsterSkillData.colliderType == 1) //矩形碰撞
                            {

                                bossSkill3.useColliderCheck = atkColliderBox;


                            }
                            else if (monsterSkillData.colliderType == 2)//圆形碰撞
                            {

                                bossSkill3.useColliderCheck = atkColliderSphere;
                            }

                            bossSkill3.m_fStorageTime = monsterSkillData.storageTime;
                            monsterAtk = bossSkill3;

                        }
                      
                        break;

                    case 4:

                    // Type 4 leaves monsterAtk null, so the id adds no skill.
                    break;

                }


                if (monsterAtk !=null)
                {
                    monsterAtk.m_lstColPos = monsterSkillData.m_lstColPos;
                    monsterAtk.m_lstColSize = monsterSkillData.m_lstColSize;
                    monsterAtk.m_bColliderType = monsterSkillData.colliderType;
                    monsterAtk.animName = monsterSkillData.animName;
                    monsterAtk.m_fAtkFrame = monsterSkillData.atkFrame;
                    monsterAtk.m_fAtk = m_MonsterData.lstAtk[i];
                    monsterAtk.m_iEffId = monsterSkillData.effectId;
                    monsterAtk.m_iStrikeType = monsterSkillData.strikeType;
                    monsterAtk.m_iHitEffectId = monsterSkillData.hitEffectId;
                    m_lstMonsterAtk.Add(monsterAtk);
                }
            }
        }
    }

    /// <summary>
    /// Kills the monster without touching HP, so the level data writes in SubHp do not happen.
    /// </summary>
    public void TriggerTheDeath()
    {
        SetBehaviour(BehaviourType.DEATH);
    }

    public RoleBlood GetRoleBlood()
    {
        return roleBlood;
    }

    /// <summary>
    /// Needs SetMonsterData to have run first.
    /// </summary>
    public bool IsBossMonster()
    {
        return m_MonsterData.monsterType == MonsterTypeDef.MONSTER_BOSS;
    }


    public bool IsBehaviourDeath()
    {
        return this.behaviour == BehaviourType.DEATH;
    }

    /// <summary>
    /// Two damage text pools. Finished labels wait in the stopped lists for reuse, and running ones
    /// sit in the playing lists in start order.
    /// </summary>
    Text m_NormalHarmTxt;
    Text m_CritHarmTxt;
    Transform m_HarmWordRoot;
    private List<Animation> m_PlayingNormalHarmAnimList;
    private List<Animation> m_StoppedNormalHarmAnimList;
    private List<Animation> m_PlayingCritHarmAnimList;
    private List<Animation> m_StoppedCritHarmAnimList;

    /// <summary>
    /// Reuses the oldest stopped label or clones the template. A RectTransform keeps its local
    /// layout on reparenting, while a plain Transform keeps its world pose; the local reset then
    /// places either one at the root.
    /// </summary>
    public void CritHarm(int attackHp)
    {
        GameObject harmObj = null;
        if (m_StoppedCritHarmAnimList.Count <= 0)
        {
            harmObj = Instantiate(m_CritHarmTxt.gameObject, Vector3.zero, Quaternion.identity);
            RectTransform rt = harmObj.GetComponent<RectTransform>();
            harmObj.transform.SetParent(m_HarmWordRoot, null == rt);
            harmObj.transform.localPosition = Vector3.zero;
            harmObj.transform.localScale = Vector3.one;
            harmObj.transform.localRotation = Quaternion.identity;
        }
        else
        {
            harmObj = m_StoppedCritHarmAnimList[0].gameObject;
            m_StoppedCritHarmAnimList.RemoveAt(0);
        }
        Text txt = harmObj.GetComponent<Text>();
        txt.text = attackHp.ToString();
        txt.GetComponent<AnimationCallback>().complete = CritHarmOver;
        Animation anima = harmObj.GetComponent<Animation>();
        anima.Play("HarmCrit");
        m_PlayingCritHarmAnimList.Add(anima);
    }

    /// <summary>
    /// atkDir 0 plays "HarmLeft"; any other value, 2 included, plays "HarmRight".
    /// </summary>
    public void NormalHarm(int attackHp, int atkDir)
    {
        GameObject harmObj = null;
        if (m_StoppedNormalHarmAnimList.Count <= 0)
        {
            harmObj = Instantiate(m_NormalHarmTxt.gameObject, Vector3.zero, Quaternion.identity);
            RectTransform rt = harmObj.GetComponent<RectTransform>();
            harmObj.transform.SetParent(m_HarmWordRoot, null == rt);
            harmObj.transform.localPosition = Vector3.zero;
            harmObj.transform.localScale = Vector3.one;
            harmObj.transform.localRotation = Quaternion.identity;
        }
        else
        {
            harmObj = m_StoppedNormalHarmAnimList[0].gameObject;
            m_StoppedNormalHarmAnimList.RemoveAt(0);
        }
        Text txt = harmObj.GetComponent<Text>();
        txt.text = attackHp.ToString();
        txt.GetComponent<AnimationCallback>().complete = NormalHarmOver;
        string actionKey = atkDir == 0 ? "HarmLeft" : "HarmRight";
        Animation anima = harmObj.GetComponent<Animation>();
        anima.Play(actionKey);
        m_PlayingNormalHarmAnimList.Add(anima);
    }

    /// <summary>
    /// Moves the oldest playing label to the stopped pool and empties its text, whichever label
    /// raised the callback; this assumes labels finish in start order.
    /// </summary>
    void NormalHarmOver(string type, Transform target)
    {
    	if (m_PlayingNormalHarmAnimList.Count > 0)
        {
            m_StoppedNormalHarmAnimList.Add(m_PlayingNormalHarmAnimList[0]);
            m_PlayingNormalHarmAnimList[0].gameObject.GetComponent<Text>().text = string.Empty;
            m_PlayingNormalHarmAnimList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Same as NormalHarmOver, for the crit pool.
    /// </summary>
    void CritHarmOver(string type, Transform target)
    {
		if (m_PlayingCritHarmAnimList.Count > 0)
        {
            m_StoppedCritHarmAnimList.Add(m_PlayingCritHarmAnimList[0]);
            m_PlayingCritHarmAnimList[0].gameObject.GetComponent<Text>().text = string.Empty;
            m_PlayingCritHarmAnimList.RemoveAt(0);
        }
    }
}
