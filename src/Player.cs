/*
 * Runs the player character: OnInit reads level and global config, registers three combo logics
 * and three skill logics, creates effect anchors and sets up a pooled floating damage-number
 * display. Attack moves through a three-step combo. Its trigger name depends on whether an attack
 * window opened by AtkBehaviorStart and closed by AtkBehaviorEnd is active, and on a cooldown that
 * DataUpdate counts down. UseSkill fires one of three skills chosen by the skill id's position in
 * pAtkSkillList. Strike spends a defense charge or subtracts HP, shows a damage number and flashes
 * the materials. DataUpdate handles keyboard input before the base update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色
/// </summary>
public class Player : Role
{
    /// <summary>
    /// Seconds after an attack window closes during which a new Attack goes on to the next combo
    /// step instead of starting again at step 0.
    /// </summary>
    private const float ATK_COOL_TIME = 1.0f; // 初始连击的攻击间隔
    
    /// <summary>
    /// 角色动画
    /// </summary>
    private Animator m_PlayerAnimator = null;

    /// <summary>
    /// 角色连击攻击间隔时间
    /// </summary>
    private float m_AtkCoolTime = 0;

    /// <summary>
    /// 角色的 CharacterController 组件
    /// </summary>
    private CharacterController m_CharaController;
    /// <summary>
    /// 普通连击 1 的行为逻辑
    /// </summary>
    private Atk1Logics m_Atk1Logic;
    /// <summary>
    /// 普通连击 2 的行为逻辑
    /// </summary>
    private Atk2Logics m_Atk2Logic;
    /// <summary>
    /// 普通连击 3 的行为逻辑
    /// </summary>
    private Atk3Logics m_Atk3Logic;

    /// <summary>
    /// 特殊技能 1 的行为逻辑
    /// </summary>
    private Skill1Logic m_Skill1Logic;
    /// <summary>
    /// 特殊技能 2 的行为逻辑
    /// </summary>
    private Skill2Logic m_Skill2Logic;
    /// <summary>
    /// 特殊技能 3 的行为逻辑
    /// </summary>
    private Skill3Logic m_Skill3Logic;

    /// <summary>
    /// 连击动画状态名字
    /// </summary>
    private string[] m_AtkNameArr = null;

    /// <summary>
    /// 任意状态下动画状态名字
    /// </summary>
    private string[] m_AnyStateNameArr = null;

    /// <summary>
    /// 角色数据
    /// </summary>
    private Dictionary<int, RoleData> m_RoleData = null;

    /// <summary>
    /// Cached once in OnInit, so renderers added to the model later are not flashed.
    /// </summary>
    private SkinnedMeshRenderer[] renderers;
    private int rendererCount;
    /// <summary>
    /// True while the hit-flash coroutine runs, so further hits during the 0.05 s flash do not
    /// start another one.
    /// </summary>
    private bool m_IsSetting = false;

    /// <summary>
    /// Read from the "walkSpeed" global entry and used as the distance per Move call, without
    /// deltaTime scaling.
    /// </summary>
    private float m_MoveSpeed = 0;
    /// <summary>
    /// Stays null when the character's "_skill2Bone" config value is empty, and the bone-attached
    /// effects are then skipped.
    /// </summary>
    private Transform m_Skill2Bone;
    private string m_Skill2BoneEffect;

    /// <summary>
    /// These effects play on separate objects rather than on the player's transform; each object is
    /// placed at the player's ground position and yaw when its attack starts.
    /// </summary>
    private GameObject m_Skill2Go;
    private GameObject m_Atk3Go;
    private GameObject m_Skill3Go;

    //血条伤害数字的动画
    private Text m_HarmTxt;
    /// <summary>
    /// Parent of the damage texts; DataUpdate resets its yaw every frame.
    /// </summary>
    private Transform m_HarmWordRoot;
    /// <summary>
    /// Damage texts whose animation is playing, in the order they started; HarmOver moves the front
    /// one to the stopped list.
    /// </summary>
    private List<Animation> m_PlayingHarmAnimationList;
    /// <summary>
    /// Finished texts waiting to be reused; Strike takes from the front before it instantiates a
    /// new one.
    /// </summary>
    private List<Animation> m_StoppedHarmAnimationList;
    /// <summary>
    /// Name of the defense effect, used to stop it when the last defense charge is spent; null when
    /// the level starts with no charges.
    /// </summary>
    private string m_DefenseHarmEffect = null;

    private GameObject m_Shadow;
    private string m_BehitEffectName;

    /// <summary>
    /// Last input direction; Move and MoveHandle map its x and y onto the world X and Z axes.
    /// </summary>
    private Vector2 m_Direction = Vector2.zero;

	/// <summary>
	/// 主动碰撞怪物列表
	/// </summary>
	/// <value>The m lst atk moster.</value>
	public List<Monster> m_lstAtkMoster;



    /// <summary>
    /// 开始普通连击
    /// </summary>
    private bool m_IsStartAction = false;
    /// <summary>
    /// Counts follow-up attacks queued while a window is open. Attack refuses once it reaches 1,
    /// and AtkBehaviorEnd resets it, so each window allows at most one follow-up.
    /// </summary>
    private int m_AtkAddCount = 0;

    /// <summary>
    /// 连击逻辑
    /// </summary>
    public int m_AtkCount { get; private set; }
    /// <summary>
    /// Set by AtkBehaviorEnd; DataUpdate counts m_AtkCoolTime down only while it is true.
    /// </summary>
    private bool m_TimeIntervalStart = false;
    /// <summary>
    /// 开始按键操作
    /// </summary>
    #region public method
    private string m_TriggerName = string.Empty;
    /// <summary>
    /// Name of the most recent move or attack effect; Idle, Reborn and the end of skill 1 stop it
    /// by this name.
    /// </summary>
    private string effectName = string.Empty;

    /// <summary>
    /// Called from Role.Awake before the controller's Init, so the controller is created here
    /// first.
    /// </summary>
    protected override void OnInit()
    {
        pId = DataCenter.Instance.Get_LevelData().pId;
        
        this.controller = new PlayerController(this);

        // 动画
        m_PlayerAnimator = this.transform.GetComponent<Animator>();

        // 角色数据
        m_RoleData = RoleData.GetRoleDataDic();

        // 连击动画状态名字,任意状态下动画状态名字
        m_AtkNameArr = new string[] { "ContinueAtk1Trigger", "ContinueAtk2Trigger", "ContinueAtk3Trigger" };
        // Both arrays are indexed by m_AtkCount 0 to 2. The Continue triggers are used while an
        // attack window is open, and the Attack triggers are used from any other state.
        m_AnyStateNameArr = new string[] { "Attack1Trigger", "Attack2Trigger", "Attack3Trigger" };
        
        // 角色的 CharacterController 组件
        m_CharaController = this.transform.GetComponent<CharacterController>();

        //1连击逻辑
        m_Atk1Logic = new Atk1Logics(this);
        // AddLogic appends in call order, so the three combo logics take logic indices 0 to 2.
        // Attack relies on this when it calls GetLogic(m_AtkCount) and casts to AtkLogics, so this
        // registration order must not change.
        this.AddLogic(m_Atk1Logic);
        //2连击逻辑
        m_Atk2Logic = new Atk2Logics(this);
        this.AddLogic(m_Atk2Logic);
        //3连击逻辑
        m_Atk3Logic = new Atk3Logics(this);
        this.AddLogic(m_Atk3Logic);

        //特殊技能逻辑
        m_Skill1Logic = new Skill1Logic(this);
        this.AddLogic(m_Skill1Logic);
        m_Skill2Logic = new Skill2Logic(this);
        this.AddLogic(m_Skill2Logic);
        m_Skill3Logic = new Skill3Logic(this);
        this.AddLogic(m_Skill3Logic);

        renderers = transform.GetComponentsInChildren<SkinnedMeshRenderer>();
        rendererCount = renderers.Length;
        for (int i = 0; i < rendererCount; i++)
        {
            // Every renderer starts with _BehitColor black; SetMaterialColor switches it to white
            // briefly on a hit.
            renderers[i].material.SetColor("_BehitColor", Color.black);
        }

        m_MoveSpeed = float.Parse(GlobalData.GetGlobalDataDic()["walkSpeed"].value);

        // Per-character config key; for example, pPlayerSrcId 1101 gives "1101_skill2Bone".
        string sBone2Key = string.Format("{0}_skill2Bone", DataCenter.Instance.Get_LevelData().pPlayerSrcId.ToString());
        if (GlobalData.GetGlobalDataDic()[sBone2Key].value != string.Empty)
        {
            m_Skill2Bone = transform.Find(GlobalData.GetGlobalDataDic()[sBone2Key].value);

            sBone2Key = string.Format("{0}_skill2ExtraEffect", DataCenter.Instance.Get_LevelData().pPlayerSrcId.ToString());
            m_Skill2BoneEffect = GlobalData.GetGlobalDataDic()[sBone2Key].value;
        }
        
        m_Skill2Go = new GameObject("Skill2Pos");
        m_Atk3Go = new GameObject("Atk3Go");
        m_Skill3Go = new GameObject("Skill3Pos");

        // The damage-number root is parented to the player one unit above its origin, so it
        // follows the player.
        m_HarmWordRoot = SingletonNoMono<ResourceManager>.Instance.CreateGameObject("Prefabs/Misc/Harm", transform).transform;
        m_HarmWordRoot.SetParent(transform);
        m_HarmWordRoot.localPosition = Vector3.up;
        // This Text is only a template for clones; its own text is cleared and it is never
        // animated.
        m_HarmTxt = m_HarmWordRoot.Find("Text").GetComponent<Text>();
        m_HarmTxt.text = string.Empty;
        m_PlayingHarmAnimationList = new List<Animation>();
        m_StoppedHarmAnimationList = new List<Animation>();

        // Looping effects that show level buffs for attack boost, defense charges and double
        // drops.
        if (DataCenter.Instance.Get_LevelData().pAtkAdd)
        {
            SingletonNoMono<EffectManager>.Instance.PlayEffect(transform, EffectNameDef.ADD_ATK_EFFECT, true, false);
        }

        if (DataCenter.Instance.Get_LevelData().pDefenseCount > 0)
        {
            m_DefenseHarmEffect = SingletonNoMono<EffectManager>.Instance.PlayEffect(transform, EffectNameDef.Defense_FIVE_HARM_EFFECT, true, false).name;
        }

        if (DataCenter.Instance.Get_PlayerData().pDropDouble)
        {
            SingletonNoMono<EffectManager>.Instance.PlayEffect(transform, EffectNameDef.DROP_REWARD_DOUBLE_EFFECT, true, false);
        }

        m_Shadow = transform.Find("Shadow").gameObject;

        // Hit effect name per character, for example "1101_Behit".
        string sKey = string.Format("{0}_Behit", DataCenter.Instance.Get_LevelData().pPlayerSrcId.ToString());
        m_BehitEffectName = GlobalData.GetGlobalDataDic()[sKey].value;
    }

    public void SetDirection(Vector2 direction)
    {
        m_Direction = direction;
    }

    public Vector2 GetDirection()
    {
        return m_Direction;
    }

    /// <summary>
    /// Resets the previously set trigger before setting the new one, so at most one trigger is
    /// pending and an unconsumed old trigger cannot fire a transition later.
    /// </summary>
    private void ChangeTrigger(string name)
    {
        if (m_TriggerName != string.Empty)
        {
            m_PlayerAnimator.ResetTrigger(m_TriggerName);
        }

        m_TriggerName = name;
        m_PlayerAnimator.SetTrigger(m_TriggerName);
    }
    /// <summary>
    /// 闲置
    /// </summary>
    /// <returns></returns>
    public override bool Idle()
    {
        // Only when the controller allows IDLE: behaviour, animator and move effect all switch
        // back to idle together.
        if (base.Idle())
        {
            this.SetIdleState();
            this.ChangeTrigger("IdleTrigger");
            SingletonNoMono<EffectManager>.Instance.StopEffect(effectName);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 设置成闲置状态
    /// </summary>
    public void SetIdleState()
    {
        behaviour = BehaviourType.IDLE;
    }

    /// <summary>
    /// Changes only the animation and effect, not the position or behaviour: isDuration selects
    /// MoveTrigger, otherwise RunTrigger, and the effect name is kept so Idle can stop it.
    /// </summary>
    public void MoveAction(bool isDuration = false)
    {
        if (base.Move())
        {
            if (!isDuration)
            {
                ChangeTrigger("RunTrigger");
            }
            else
            {
                ChangeTrigger("MoveTrigger");
            }
            Transform effect = SingletonNoMono<EffectManager>.Instance.PlayEffect(transform, EffectNameDef.MOVE_EFFECT, true, false);

            effectName = effect.name;

        }
    }
    /// <summary>
    /// 移动
    /// </summary>
    /// <returns></returns>
    public override bool Move()
    {
        // During skill 1 the character still moves, but without the controller check, without
        // rotating, and with behaviour left as SKILL.
        if (behaviour == BehaviourType.SKILL && m_Skill1Logic.IsSkilling())
        {
            MoveHandle();
            return true;
        }

        if (base.Move())
        {
            behaviour = BehaviourType.MOVING;
            MoveHandle();
            // Facing is derived from direction (x, y) as (-y, 0, x); for example, Vector2.right
            // gives a look direction of (0, 0, 1).
            transform.rotation = Quaternion.LookRotation(new Vector3(-m_Direction.y, 0, m_Direction.x));

            return true;
        }
        return false;
    }

    private void MoveHandle()
    {
        // Movement uses (-x, 0, -y); for example, Vector2.right moves along (-1, 0, 0). The result
        // is normalized, so every direction moves the same distance.
        Vector3 dir = new Vector3(-m_Direction.x, 0, -m_Direction.y);

        m_CharaController.Move(dir.normalized * m_MoveSpeed);

        // Keeps the character on the ground if the CharacterController lifts it above 0.05.
        if (transform.position.y > 0.05f)
        {
            transform.position = new Vector3(transform.position.x, 0.0f, transform.position.z);
        }
    }


    /// <summary>
    /// 攻击
    /// </summary>
    /// <returns></returns>
    public override bool Attack()
    {
        // Gives no new attack while any skill is running or a follow-up is already queued for the
        // open window. Otherwise it picks the combo step, plays its sound, resets that step
        // logic's cooldown and sets the animator trigger.
        if (base.Attack())
        {
            //如果在使用技能状态下不进行普通连击操作
            if (m_Skill1Logic.IsSkilling() || m_Skill2Logic.IsSkilling() || m_Skill3Logic.IsSkilling())
            {
                return false;
            }
            if(m_AtkAddCount>=1)
            {
                return false;
            }
            string animName = string.Empty;

            // Inside an open window the combo always advances, and 2 wraps back to 0.
            if (m_IsStartAction)
            {
				m_AtkAddCount++;
                m_AtkCount++;
                if (m_AtkCount > 2)
                {
                    m_AtkCount = 0;
                }

                animName = m_AtkNameArr[m_AtkCount];
            }
            else
            {
                // Outside a window, the combo advances only if the cooldown from the last window
                // has not run out. For example, an attack 0.5 s after step 0 ended goes to step 1
                // with Attack2Trigger; after 1 s it restarts at step 0.
                if (m_AtkCoolTime > 0)
                {
                    m_AtkCount++;
                    if (m_AtkCount > 2)
                    {
                        m_AtkCount = 0;
                    }
                }
                else
                {
                    m_AtkCount = 0;
                }

                animName = m_AnyStateNameArr[m_AtkCount];
            }
            // Steps 0 and 1 share one sound; step 2 uses ATTACK2.
            if (m_AtkCount == 0 || m_AtkCount == 1)
            {
                AudioManager.Instance.PlayAudio(AudioNameDef.ATTACK, false, true, AudioType.Sound);
            }
            else
            {
                AudioManager.Instance.PlayAudio(AudioNameDef.ATTACK2, false, true, AudioType.Sound);
            }

            (GetLogic(m_AtkCount) as AtkLogics).ResetCd();


            behaviour = BehaviourType.ATTACK;
            ChangeTrigger(animName);

            return true;
        }

        return false;
    }


    void AutoLookAtEnemy()
    {
        List<Monster> monsterList = LoadMonsterEditor.Instance.GetLstMonster();

        if (monsterList.Count > 0)
        {
            int monsterCount = monsterList.Count;
            float minMonsterDis = Vector3.Distance(transform.position, monsterList[0].transform.position);
            float tempMonsterDis = 0;
            Monster lookAtMonster = monsterList[0];

            for (int i = 1; i < monsterCount; ++i)
            {
                if (minMonsterDis <= 2.5f)
                {
                    if (monsterList[i].GetMonsterData().monsterType == MonsterTypeDef.MONSTER_BOSS)
                    {
                        lookAtMonster = monsterList[i];
                        break;
                    }
                    else
                    {
                        tempMonsterDis = Vector3.Distance(transform.position, monsterList[i].transform.position);

                        if (minMonsterDis > tempMonsterDis)
                        {
                            minMonsterDis = tempMonsterDis;
                            lookAtMonster = monsterList[i];
                        }
                    }
                }
            }

            transform.LookAt(lookAtMonster.transform);
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y+90, 0);
        }

    }
    

    /// <summary>
    /// 开始普通连击攻击碰撞行为
    /// </summary>
    public void AtkBehaviorStart(int atkSkillType)
    {
		// A fresh copy of the current monster list is made each time a window opens, and
		// AtkBehaviorEnd clears it.
		m_lstAtkMoster=new List<Monster>();
		foreach(Monster m in LoadMonsterEditor.Instance.GetLstMonster())
		{
			m_lstAtkMoster.Add(m);
		}
        // Opens the attack window that sends Attack down the ContinueAtk path.
        m_IsStartAction = true;
        // atkSkillType indexes pAtkSkillList: 0 to 2 are the combo steps and 3 to 5 are skills 1
        // to 3, matching the indices UseSkill looks up.
        int skillId = DataCenter.Instance.Get_LevelData().pAtkSkillList[atkSkillType];

        Transform effect = null;
        // Skill 2 hides the shadow until AtkBehaviorEnd shows it again.
        if (atkSkillType == 4)
        {
			m_Skill2Go.transform.position=new Vector3(transform.position.x,0,transform.position.z);
			m_Skill2Go.transform.rotation=Quaternion.Euler(0,transform.eulerAngles.y,0);
            if (m_Skill2Bone != null)
            {
                effect = SingletonNoMono<EffectManager>.Instance.PlayEffect(m_Skill2Bone, m_Skill2BoneEffect, false, false);
            }
            
            SingletonNoMono<EffectManager>.Instance.PlayEffect(m_Skill2Go.transform, skillId.ToString(), false, false, Vector3.zero, (skillId == 410122 || skillId == 610122) ? 1 : 0);
            m_Shadow.SetActive(false);
        }
        else if (atkSkillType == 2)
        {
			m_Atk3Go.transform.position=new Vector3(transform.position.x,0,transform.position.z);
			m_Atk3Go.transform.rotation=Quaternion.Euler(0,transform.eulerAngles.y,0);
            effect = SingletonNoMono<EffectManager>.Instance.PlayEffect(m_Atk3Go.transform, skillId.ToString(), false, false);

            // Character 1101 also hides the shadow on the third combo step, which is the same case
            // AtkBehaviorEnd restores.
            if (DataCenter.Instance.Get_LevelData().pPlayerSrcId == 1101)
            {
                m_Shadow.SetActive(false);
            }
        }
        else if (atkSkillType == 5)
        {
			m_Skill3Go.transform.position=new Vector3(transform.position.x,0,transform.position.z);
			m_Skill3Go.transform.rotation=Quaternion.Euler(0,transform.eulerAngles.y,0);
            effect = SingletonNoMono<EffectManager>.Instance.PlayEffect(m_Skill3Go.transform, skillId.ToString(), false, false, Vector3.zero, (skillId == 310123 ? 1 : 0));

            //处理伊芙中的盒子
            if (DataCenter.Instance.Get_LevelData().pPlayerSrcId == 2101 && m_Skill2Bone != null)
            {
                SingletonNoMono<EffectManager>.Instance.PlayEffect(m_Skill2Bone, "210103_Box001", false, false, Vector3.zero, 1);
            }
        }
        else
        {
            // Types 0, 1 and 3 play the effect directly on the player.
            effect = SingletonNoMono<EffectManager>.Instance.PlayEffect(transform, skillId.ToString(), false, false);
        }

        // For skill 2, effect is set only by the bone effect, so only that name is kept.
        if (effect != null)
        {
            effectName = effect.name;
        }

        // Camera shake is delayed by the skill's shakeDelayTm; the id is passed boxed in the args
        // array and unboxed in Shake.
        DelayUtil.Instance.Add(SkillData.GetSkillDataDic()[skillId].shakeDelayTm, Shake, new object[] { skillId });
    }

    private void Shake(params object[] args)
    {
        int skillId = (int)args[0];
        SingletonNoMono<CameraManager>.Instance.SetShakeParam(SkillData.GetSkillDataDic()[skillId].lstShakeParam);
    }

    /// <summary>
    /// 结束普通连击攻击碰撞行为
    /// </summary>
    public void AtkBehaviorEnd(int atkSkillType)
    {
		// Needs AtkBehaviorStart to have run first, because m_lstAtkMoster is created there.
		m_lstAtkMoster.Clear();
        m_IsStartAction = false; //连击结束，开始停止状态
        m_TimeIntervalStart = true; //开始间隔计时
        // Starts the follow-up window: for ATK_COOL_TIME seconds a new Attack continues the combo.
        m_AtkCoolTime = ATK_COOL_TIME; //设置连击时间间隔
        if (m_AtkAddCount >= 1)
        {
            m_AtkAddCount = 0;
        }
        // Shows the shadow again in the same cases where AtkBehaviorStart hid it.
        if (atkSkillType == 4 || (atkSkillType == 2 && DataCenter.Instance.Get_LevelData().pPlayerSrcId == 1101))
        {
            m_Shadow.SetActive(true);
        }

        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
    }

    /// <summary>
    /// After the base check passes, behaviour becomes SKILL and true is returned whatever
    /// skillIndex turns out to be, including -1 for an id that is not in the list, and including
    /// when another running skill stops the trigger.
    /// </summary>
    public override bool UseSkill(int id)
    {
		if(!base.UseSkill(id))
            return false;
        AudioManager.Instance.PlayAudio(AudioNameDef.SKILL, false, true, AudioType.Sound);

        int skillIndex = DataCenter.Instance.Get_LevelData().pAtkSkillList.IndexOf(id);
       

        if (skillIndex == 3)
        {
            // A skill is triggered only while neither of the other two skills is running.
            if (!m_Skill2Logic.IsSkilling() && !m_Skill3Logic.IsSkilling())
            {
                ChangeTrigger("Skill1Trigger");

                m_Skill1Logic.ResetCd();
				// Skill 1 is ended by a timer rather than an animation event: after 3 s,
				// Skill1OverTrigger is set and the current effect is stopped.
				StartCoroutine(ResetSkillBehavior());

            }
        }
        else if (skillIndex == 4)
        {
            if (!m_Skill1Logic.IsSkilling() && !m_Skill3Logic.IsSkilling())
            {
                ChangeTrigger("Skill2Trigger");

                m_Skill2Logic.ResetCd();
            }
        }
        else if(skillIndex == 5)
        {
            if (!m_Skill1Logic.IsSkilling() && !m_Skill2Logic.IsSkilling())
            {
                ChangeTrigger("Skill3Trigger");

                m_Skill3Logic.ResetCd();
            }
        }

        behaviour = BehaviourType.SKILL;

        return true;
    }
    IEnumerator ResetSkillBehavior()
	{
		yield return new WaitForSeconds(3f);
		ChangeTrigger("Skill1OverTrigger");
		SingletonNoMono<EffectManager>.Instance.StopEffect(effectName);
		StopCoroutine(ResetSkillBehavior());
	}



    /// <summary>
    /// Every hit starts a flash unless one is already running. While defense charges remain, a hit
    /// uses one and skips the HP loss, sound, damage number and hit effect.
    /// </summary>
    public override bool Strike(int hp, int strikeType, int atkDir, bool isNormalAtk)
    {
		if (!m_IsSetting)
        {
            StartCoroutine(SetMaterialColor());
        }
        DynamicLevelData levelData = DataCenter.Instance.Get_LevelData();
        // For example, pDefenseCount 1 drops to 0, the defense effect is stopped and this hit
        // still deals no damage.
        if (levelData.pDefenseCount > 0)
        {
            --levelData.pDefenseCount;
            if (levelData.pDefenseCount <= 0)
            {
                SingletonNoMono<EffectManager>.Instance.StopEffect(m_DefenseHarmEffect);
            }
            return base.Strike(hp, strikeType, atkDir, isNormalAtk);
        }

        AudioManager.Instance.PlayAudio(AudioNameDef.HURT2, false, true, AudioType.Sound);

		// Only the hit that first brings HP to 0 or below clamps it to 0 and sets pIsLose; later
		// hits subtract without clamping.
		levelData.pHp -= hp;

        if (levelData.pHp <= 0 && !levelData.pIsLose)
        {
            levelData.pHp = 0;
            levelData.pIsLose = true;
            DataCenter.Instance.Set_IsShowWinPanel(false);
        }


        DataCenter.Instance.Set_LevelData(levelData);


        GameObject copy = null;

        // An empty pool means a new clone of the template is made; otherwise the front stopped
        // text is reused.
        if (m_StoppedHarmAnimationList.Count <= 0)
        {
            copy = Instantiate(m_HarmTxt.gameObject, Vector3.zero, Quaternion.identity);
            RectTransform tran = copy.GetComponent<RectTransform>();

            // worldPositionStays is true only when there is no RectTransform; the local position,
            // scale and rotation are reset just after, either way.
            copy.transform.SetParent(m_HarmWordRoot, null == tran);

            copy.transform.localPosition = Vector3.zero;
            copy.transform.localScale = Vector3.one;
            copy.transform.localRotation = Quaternion.identity;
        }
        else
        {
            copy = m_StoppedHarmAnimationList[0].gameObject;
            m_StoppedHarmAnimationList.RemoveAt(0);
        }
		
        Text text = copy.GetComponent<Text>();
        text.text = hp.ToString();
        // When the animation completes, HarmOver returns a text to the pool.
        text.GetComponent<AnimationCallback>().complete = HarmOver;

        Animation animation = copy.GetComponent<Animation>();

        // atkDir 0 drifts the number left; any other value drifts it right.
        string aniName = (atkDir == 0) ? "HarmLeft" : "HarmRight";

        animation.Play(aniName);
        m_PlayingHarmAnimationList.Add(animation);

        if (!DataCenter.Instance.Get_LevelData().pIsPlayerBehit)
        {
            DataCenter.Instance.Get_LevelData().pIsPlayerBehit = true;
        }

        SingletonNoMono<EffectManager>.Instance.PlayEffect(transform, m_BehitEffectName, false, false);

        // The base is given atkDir 0 whatever direction was passed in.
        return base.Strike(hp, strikeType, 0, isNormalAtk);
    }

    /// <summary>
    /// Turns every renderer white for 0.05 s, then back to black; m_IsSetting spans this interval.
    /// </summary>
    IEnumerator SetMaterialColor()
    {
        m_IsSetting = true;
        for (int i = 0; i < rendererCount; ++i)
        {
            renderers[i].material.SetColor("_BehitColor", Color.white);
        }

        yield return new WaitForSeconds(0.05f);

        StopCoroutine(SetMaterialColor());

        m_IsSetting = false;
        for (int i = 0; i < rendererCount; ++i)
        {
            renderers[i].material.SetColor("_BehitColor", Color.black);
        }
    }


    /// <summary>
    /// Resets the combo counters, player properties, idle state and move effect. It leaves the
    /// attack window and cooldown as they are.
    /// </summary>
    public void Reborn()
    {
        m_AtkCount = 0;
        m_AtkAddCount = 0;
        AudioManager.Instance.PlayAudio(AudioNameDef.REBORN, false, true, AudioType.Sound);
        SingletonNoMono<RoleService>.Instance.SetPlayerProperty();
        this.SetIdleState();
        this.ChangeTrigger("IdleTrigger");
        SingletonNoMono<EffectManager>.Instance.StopEffect(effectName);
    }

    //定义角色死亡时的行为
    public override bool Dead()
    {
        // Sets DEATH without the controller check and always returns true; any running skill logic
        // is exited.
        behaviour = BehaviourType.DEATH;
        ChangeTrigger("LoseTrigger");

        if (m_Skill1Logic.IsSkilling())
        {
            m_Skill1Logic.Exit();
        }

        if (m_Skill2Logic.IsSkilling())
        {
            m_Skill2Logic.Exit();
        }

        if (m_Skill3Logic.IsSkilling())
        {
            m_Skill3Logic.Exit();
        }

        return true;
    }

    #endregion

    public override bool DataUpdate(float deltaTime)
    {
        // Keyboard input: A plays the hit effect; Q, W and E use the entries at indices 3, 4 and 5
        // of pAtkSkillList.
        if (Input.GetKeyDown(KeyCode.A))
        {
            SingletonNoMono<EffectManager>.Instance.PlayEffect(transform, m_BehitEffectName, false, false);
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            UseSkill(DataCenter.Instance.Get_LevelData().pAtkSkillList[3]);
        }

        // 按下 W 键, 90-X(x2) 释放魔法波
        if (Input.GetKeyDown(KeyCode.W))
        {
            UseSkill(DataCenter.Instance.Get_LevelData().pAtkSkillList[4]);
        }
        // 按下 E 键, 91-X(x6) 多弹弓
        if (Input.GetKeyDown(KeyCode.E))
        {
            UseSkill(DataCenter.Instance.Get_LevelData().pAtkSkillList[5]);
        }

        // Each held arrow sets the direction and moves the player held by RoleService. Holding two
        // arrows moves twice in the same frame, and the last one checked sets the final direction.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            SingletonNoMono<RoleService>.Instance.GetPlayer().SetDirection(Vector2.left);
            SingletonNoMono<RoleService>.Instance.GetPlayer().Move();
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            SingletonNoMono<RoleService>.Instance.GetPlayer().SetDirection(Vector2.right);
            SingletonNoMono<RoleService>.Instance.GetPlayer().Move();
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            SingletonNoMono<RoleService>.Instance.GetPlayer().SetDirection(Vector2.up);
            SingletonNoMono<RoleService>.Instance.GetPlayer().Move();
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            SingletonNoMono<RoleService>.Instance.GetPlayer().SetDirection(Vector2.down);
            SingletonNoMono<RoleService>.Instance.GetPlayer().Move();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            this.Reborn();
        }

        // - - - - - - - - - - - 处理攻击连续间隔时间 - - - - - - - - - 
        if (m_TimeIntervalStart)
        {
            // The countdown can go below 0; Attack only checks whether it is still above 0.
            m_AtkCoolTime -= deltaTime;
            if (m_AtkCoolTime <= 0)
            {
                m_TimeIntervalStart = false;
            }
        }

        if (m_HarmWordRoot != null)
        {
            // Cancels the player's yaw: with the player at yaw y, the root's world yaw is y + 540
            // - y = 540, that is 180°, so the numbers always face the same way.
            m_HarmWordRoot.transform.localEulerAngles = new Vector3(0, 540 - transform.localEulerAngles.y, 0);
        }

        // Keeps the character from sinking below ground level.
        if (transform.position.y < 0.0f)
        {
            transform.position = new Vector3(transform.position.x, 0.0f, transform.position.z);
        }

        // Input above runs even when the base update returns false because the role is paused, and
        // this method still returns true.
        base.DataUpdate(deltaTime);
        return true;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
        
    /// <summary>
    /// Moves the earliest-started playing text to the stopped pool and clears its text; Strike
    /// later reuses it from the front of that pool.
    /// </summary>
    private void HarmOver(string type, Transform target)
    {
        if (m_PlayingHarmAnimationList.Count > 0)
        {
            m_StoppedHarmAnimationList.Add(m_PlayingHarmAnimationList[0]);
            m_PlayingHarmAnimationList[0].gameObject.GetComponent<Text>().text = string.Empty;
            m_PlayingHarmAnimationList.RemoveAt(0);
        }
    }
}
