/*
 * Drives the in-level HUD. It binds the attack, pause and skill buttons, then on each
 * "LevelData_Evt" message it redraws the player and boss health bars and head icons, manages
 * per-monster health bars, and starts reward fly animations when the fruit or coin totals change.
 * OnShow registers three MessageCenter listeners and OnHide removes them, so the two must stay
 * paired. DropRewardMove objects are reused: OnLevelDataHandler takes one from m_DropList or makes
 * a new one, and MoveEnd returns it when its "Drop_AnimEnd_Evt" arrives.
 */
using System.Collections.Generic;
using Framework.AssetBundleManager;
using UGUI;
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : AbstractPanel
{

    private UIButton m_AttackBtn;
    private SkillButtonControl m_SkillBtnControl1;
    private SkillButtonControl m_SkillBtnControl2;
    private SkillButtonControl m_SkillBtnControl3;

    private HpImage hpPlayer;
    private HpImage hpBoss;

    private Image m_PlayerHead;
    private Image m_BossHead;

    private Sprite m_PlayerBehitIcon;
    private Sprite m_PlayerNormalIcon;

    private Sprite m_BossBehitIcon;
    private Sprite m_BossNormalIcon;

    private UIText m_CoinTxt;
    private UIText m_FruitTxt;

    /// <summary>
    /// True while the one-second player hit-icon coroutine runs, so further hit flags are ignored
    /// until it restores the normal icon.
    /// </summary>
    private bool m_IsPlayerBehit;
    private bool m_IsBossBehit;

    private GameObject advanceImageObj;
    private UIButton btnPause;

    private Transform m_BossPanel;

    private DropRewardMove dropReward;

    /// <summary>
    /// Pool of finished reward animations: MoveEnd appends to it and OnLevelDataHandler takes from
    /// its front before creating new ones.
    /// </summary>
    private List<DropRewardMove> m_DropList;
    /// <summary>
    /// Keyed by monster id from DynamicLevelData. OnCreateMonsterHp fills it, OnDestoryMonsterHp
    /// and OnHide empty it, and each entry owns a spawned MonsterHp object.
    /// </summary>
    private Dictionary<string, UIRoleHp> m_dicRoleHp = new Dictionary<string, UIRoleHp>();      // 血条列表

    private DropRewardMove m_RewadMove;
    /// <summary>
    /// The last fruit and coin totals seen, compared on each event so that a fly animation starts
    /// only when a total changes.
    /// </summary>
    private int m_FruitNum;
    private int m_CoinNum;

    protected override void OnInit()
    {
        base.OnInit();
        m_AttackBtn = GetComponent<UIButton>("AttackBtn");
        m_AttackBtn.OnBindEventDown(OnAttackHandler);
        // Attack reacts on press-down, not on click.
        m_AttackBtn.OnBindNotPlayAudio(OnNoUseDoNotCare);

        advanceImageObj = transform.Find("Advance").gameObject;

        // The skill buttons are initialised here because SetSkillId, called in OnShow, uses the
        // images their OnInit looks up.
        m_SkillBtnControl1 = transform.Find("Skill1").GetComponent<SkillButtonControl>();
        m_SkillBtnControl1.OnInit();
        m_SkillBtnControl2 = transform.Find("Skill2").GetComponent<SkillButtonControl>();
        m_SkillBtnControl2.OnInit();
        m_SkillBtnControl3 = transform.Find("Skill3").GetComponent<SkillButtonControl>();
        m_SkillBtnControl3.OnInit();

        hpPlayer = GetComponent<HpImage>("PanelPlayer/HP");
        m_BossPanel = transform.Find("PanelBoss");
        m_BossHead = m_BossPanel.Find("Image").GetComponent<Image>();

        hpBoss = GetComponent<HpImage>("PanelBoss/HP");

        btnPause = GetComponent<UIButton>("BtnPause");
        btnPause.OnBindEventClick(this.ButtonClick);

        m_PlayerHead = GetComponent<Image>("PanelPlayer/HeadIcon");
        m_CoinTxt = GetComponent<UIText>("PanelPlayer/GoldNum");
        m_FruitTxt = GetComponent<UIText>("ItemPickUp/Num");

    }

    protected override void OnShow()
    {
        base.OnShow();

        // Head icons come in pairs: the source id times 10 names the normal sprite and the next
        // number names the hit sprite, e.g. source id 3 gives "Image/30" and "Image/31".
        int playerSrcId = DataCenter.Instance.Get_LevelData().pPlayerSrcId * 10;
        m_PlayerNormalIcon = ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/{0}", playerSrcId.ToString()));
        playerSrcId++;
        m_PlayerBehitIcon = ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/{0}", playerSrcId.ToString()));

        m_PlayerHead.overrideSprite = m_PlayerNormalIcon;
        m_PlayerHead.SetNativeSize();

        // The boss panel starts hidden, and OnLevelDataHandler shows it the first time
        // pIsShowBossHp is set.
        m_BossPanel.gameObject.SetActive(false);

        // 技能数据
        List<int> skillList = DataCenter.Instance.Get_LevelData().pAtkSkillList;

        // Only entries 3, 4 and 5 of the attack skill list feed the buttons, so the list needs at
        // least six entries.
        m_SkillBtnControl1.SetSkillId(skillList[3]);
        m_SkillBtnControl2.SetSkillId(skillList[4]);
        m_SkillBtnControl3.SetSkillId(skillList[5]);

        // A new pool is made on each show, so animations pooled during the previous show are no
        // longer reused.
        m_DropList = new List<DropRewardMove>();

        m_FruitTxt.SetText("0");
        m_CoinTxt.SetText("0");

        SingletonNoMono<MessageCenter>.Instance.AddListener<DynamicLevelData>("LevelData_Evt", OnLevelDataHandler);
        SingletonNoMono<MessageCenter>.Instance.AddListener<bool>("Win_Evt", OnShowGameResult);
        SingletonNoMono<MessageCenter>.Instance.AddListener<DropData>("Drop_AnimEnd_Evt",MoveEnd);

        // In guide mode the guide panel opens at order 5 over the HUD.
        if (DataCenter.Instance.Get_PlayerData().pIsGuid)
        {
            GuidPanel.m_iOrderId = 5;
            Singleton<UIManager>.Instance.ShowPanel("GuidPanel");
        }
    }
    
    void Update()
    {
        // Steps every reward fly animation by the frame time through DropRewardMove's static
        // UpdateAll.
        DropRewardMove.UpdateAll(Time.deltaTime);

        //测试 胜利界面
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Unlike ShowWinPanel, this path neither waits nor stops game time or touch input.
            Singleton<UIManager>.Instance.HidePanel(typeof(GamePanel).FullName);
            Singleton<UIManager>.Instance.ShowPanel("WinPanel");
            if (DataCenter.Instance.Get_PlayerData().pIsGuid)
            {
                GuidPanel.m_iOrderId = 7;
                Singleton<UIManager>.Instance.HidePanel("GuidPanel");
                Singleton<UIManager>.Instance.ShowPanel("GuidPanel");
            }
        }
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    /// <param name="go"></param>
    private void ButtonClick(GameObject go)
    {
        // Matches by object name rather than by reference, so any clicked object with the pause
        // button's name opens the pause panel.
        if (go.name == btnPause.gameObject.name)
        {
            Singleton<UIManager>.Instance.ShowPanel("PausePanel");
        }
    }

    /// <summary>
    /// 关卡数据改变响应函数
    /// </summary>
    /// <param name="data"></param>
    private void OnLevelDataHandler(DynamicLevelData data)
    {
        //Player Hp
        float playerHpPer = (float)data.pHp / (float)data.pMaxHp;

        hpPlayer.SetHp(playerHpPer);

        // At or below 30% health the hit icon stays on, e.g. 30 of 100 gives 0.3 and keeps it.
        // Above that, a pIsPlayerBehit flag only flashes it for one second through
        // ShowPlayerBehitIcon, and only when no flash is already running.
        if (playerHpPer <= 0.3f)
        {
            if (m_PlayerHead.overrideSprite != m_PlayerBehitIcon)
            {
                m_PlayerHead.overrideSprite = m_PlayerBehitIcon;
                m_PlayerHead.SetNativeSize();

            }

        }
        else
        {
            if (!m_IsPlayerBehit)
            {
                if (data.pIsPlayerBehit)
                {
                    m_IsPlayerBehit = true;
                    // 显示受击头像
                    StartCoroutine(ShowPlayerBehitIcon());
                }
            }
        }

        if (data.pIsShowBossHp)
        {
            // Boss sprites are loaded once, when the panel first becomes visible, using the same
            // times-10 pairing as the player icons.
            if (!m_BossPanel.gameObject.activeInHierarchy)
            {
                m_BossPanel.gameObject.SetActive(true);

                int bossId = DataCenter.Instance.Get_LevelData().pBossSrcId * 10;
                m_BossNormalIcon = ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/{0}", bossId.ToString()));

                bossId++;
                m_BossBehitIcon = ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/{0}", bossId.ToString()));

                m_BossHead.overrideSprite = m_BossNormalIcon;
            }

            // boss血条

            hpBoss.SetHp(data.pBossCurHp / data.pBossMaxHp);

            // State 2 keeps the boss hit icon on, state 1 only flashes it for one second when
            // pIsBossBehit is set, and other values leave the icon unchanged.
            if (data.pBossHeadIconState == 2)
            {
                if (m_BossHead.overrideSprite != m_BossBehitIcon)
                {
                    m_BossHead.overrideSprite = m_BossBehitIcon;
                    m_BossHead.SetNativeSize();
                }

            }
            else if (data.pBossHeadIconState == 1)
            {
                if (!m_IsBossBehit)
                {
                    if (data.pIsBossBehit)
                    {
                        m_IsBossBehit = true;
                        // 显示受击头像
                        StartCoroutine(ShowBossBehitIcon());
                    }
                }
            }
        }

        // Bars created in this event exist before the change step updates them. Each step clears
        // its collection in DynamicLevelData so the next event does not repeat it.
        OnCreateMonsterHp(data);
        OnDestoryMonsterHp(data);
        OnChengeMonsterHp(data);

        // Each change of total takes a pooled animation or makes one, and gives it the new total,
        // the reward type and a fixed position for that type.
        if (m_FruitNum != data.pGetFruits)
        {
            m_FruitNum = data.pGetFruits;
            if (m_DropList.Count>0)
            {
                m_RewadMove = m_DropList[0];
                m_DropList.RemoveAt(0);
            }
            else
            {
                m_RewadMove = new DropRewardMove();
            }
            m_RewadMove.Init(transform, m_FruitNum, PropTypeDef.PROP_FRUIT, new Vector3(-570f, 150f, 0f));
        }

        if (m_CoinNum != data.pGetCoins)
        {
            m_CoinNum = data.pGetCoins;
            if (m_DropList.Count > 0)
            {
                m_RewadMove = m_DropList[0];
                m_DropList.RemoveAt(0);
            }
            else
            {
                m_RewadMove = new DropRewardMove();
            }
            m_RewadMove.Init(transform, m_CoinNum, PropTypeDef.PROP_COIN, new Vector3(-494f, 306f, 0f));
        }



        // Each event carrying pIsShowAdvanceImage starts the three-second banner coroutine, which
        // clears the flag when it ends.
        if (data.pIsShowAdvanceImage)
        {
            StartCoroutine(ShowAdvanceImageObj());
        }
    }

    private void OnShowGameResult(bool data)
    {
        // A true value waits 3 seconds and then opens the win panel. Otherwise the player dies at
        // once and the reborn panel follows 2.8 seconds later.
        if (data)
        {
            StartCoroutine(ShowWinPanel());
        }
        else
        {
            SingletonNoMono<RoleService>.Instance.GetPlayer().Dead();
            StartCoroutine(ShowLosePanel());
        }
    }


    private void MoveEnd(DropData data ) {
      
        //获得完毕执行回收
        //获取对应金额或水果
        if (data.pType==PropTypeDef.PROP_COIN)
        {
            m_CoinTxt.SetText(data.pCount.ToString());
            m_DropList.Add(data.pDropRewadMove);
        }
        else if(data.pType==PropTypeDef.PROP_FRUIT)
        {
            m_FruitTxt.SetText(data.pCount.ToString());
            m_DropList.Add(data.pDropRewadMove);
        }
    }

    #region [协程]

    /// <summary>
    /// 显示前进怪图片对象
    /// </summary>
    /// <returns></returns>
    private IEnumerator<object> ShowAdvanceImageObj()
    {
        // Hides the banner after three seconds and clears pIsShowAdvanceImage in the level data.
        advanceImageObj.SetActive(true);
        yield return new WaitForSeconds(3);
        advanceImageObj.SetActive(false);
        DataCenter.Instance.Get_LevelData().pIsShowAdvanceImage = false;
    }

    /// <summary>
    /// 显示受击头像
    /// </summary>
    /// <returns></returns>
    private IEnumerator<object> ShowPlayerBehitIcon()
    {
        m_PlayerHead.overrideSprite = m_PlayerBehitIcon;
        m_PlayerHead.SetNativeSize();
        yield return new WaitForSeconds(1f);

        // The level-data flag and the local guard are cleared together after one second, so the
        // next hit flag can start a new flash.
        DataCenter.Instance.Get_LevelData().pIsPlayerBehit = false;
        m_IsPlayerBehit = false;
        m_PlayerHead.overrideSprite = m_PlayerNormalIcon;
        m_PlayerHead.SetNativeSize();

        StopCoroutine(ShowPlayerBehitIcon());
    }

    /// <summary>
    /// 显示受击头像
    /// </summary>
    /// <returns></returns>
    private IEnumerator<object> ShowBossBehitIcon()
    {
        m_BossHead.overrideSprite = m_BossBehitIcon;
        m_BossHead.SetNativeSize();
        yield return new WaitForSeconds(1f);

        // Same one-second flash as the player, using the boss flag and guard.
        DataCenter.Instance.Get_LevelData().pIsBossBehit = false;
        m_IsBossBehit = false;
        m_BossHead.overrideSprite = m_BossNormalIcon;
        m_BossHead.SetNativeSize();

        StopCoroutine(ShowBossBehitIcon());
    }

    /// <summary>
    /// 创建血条
    /// </summary>
    /// <param name="data"></param>
    private void OnCreateMonsterHp(DynamicLevelData data)
    {
        foreach (var tId in data.pDicCreateUIHpId.Keys)
        {
            // Spawns one MonsterHp prefab under the panel per requested id, bound to that
            // monster's object, hidden and full. The id must not already be in m_dicRoleHp, since
            // Dictionary.Add throws on a duplicate.
            GameObject tObj = SingletonNoMono<ResourceManager>.Instance.CreateGameObject("Prefabs/UI/MonsterHp", transform);
            UIRoleHp tHp = tObj.GetComponent<UIRoleHp>();

            tHp.targetObj = data.pDicCreateUIHpId[tId];
            tHp.ActiveHpParent(false);

            tHp.hpImage.SetHp(1);

            m_dicRoleHp.Add(tId, tHp);
        }

        data.pDicCreateUIHpId.Clear();
    }



    /// <summary>
    /// 销毁血条
    /// </summary>
    /// <param name="data"></param>
    private void OnDestoryMonsterHp(DynamicLevelData data)
    {
        foreach (var tId in data.pLstDestroyUIHpId)
        {
            // Each id must have a bar, or the dictionary indexer throws. The bar object is
            // destroyed before its entry is removed.
            GameObject.Destroy(m_dicRoleHp[tId].gameObject);
            m_dicRoleHp.Remove(tId);
        }

        data.pLstDestroyUIHpId.Clear();
    }

    private void OnChengeMonsterHp(DynamicLevelData data)
    {
        foreach (var tId in data.pDicChangeUIHpId.Keys)
        {
            // Setting a value also shows the bar, which UIRoleHp hides again three seconds later.
            m_dicRoleHp[tId].SetHp(data.pDicChangeUIHpId[tId]);
            m_dicRoleHp[tId].ActiveHpParent(true);
        }
        data.pDicChangeUIHpId.Clear();
    }

    private IEnumerator<object> ShowLosePanel()
    {
        // After 2.8 seconds it plays the lose sound, freezes game time, hides touch input, opens
        // the reborn panel and plays the death sound.
        yield return new WaitForSeconds(2.8f);

		AudioManager.Instance.PlayAudio(AudioNameDef.LOSEUI, false, true, AudioType.Sound);
        StopCoroutine(ShowLosePanel());

		SingletonNoMono<GameSceneManager>.Instance.TimeStop();
        SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(false);
        Singleton<UIManager>.Instance.ShowPanel("RebornPanel");

		AudioManager.Instance.PlayAudio(AudioNameDef.DEATH, false, true, AudioType.Sound);

	}

    private IEnumerator<object> ShowWinPanel()
    {
        yield return new WaitForSeconds(3f);

        // Freezes game time and hides touch input before swapping this panel for the win panel. In
        // guide mode the guide panel is hidden and shown again at order 7.
        SingletonNoMono<GameSceneManager>.Instance.TimeStop();
        SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(false);
        Singleton<UIManager>.Instance.HidePanel(typeof(GamePanel).FullName);
        Singleton<UIManager>.Instance.ShowPanel("WinPanel");
        if (DataCenter.Instance.Get_PlayerData().pIsGuid)
        {
            GuidPanel.m_iOrderId = 7;
            Singleton<UIManager>.Instance.HidePanel("GuidPanel");
            Singleton<UIManager>.Instance.ShowPanel("GuidPanel");
        }
    }
    #endregion

    public override void SetData(object data = null)
    {
        base.SetData(data);
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();

        // Skill buttons drop their cooldown listeners here, matching the SetSkillId calls in
        // OnShow.
        m_SkillBtnControl1.Hide();
        m_SkillBtnControl2.Hide();
        m_SkillBtnControl3.Hide();
        advanceImageObj.SetActive(false);

        // All monster bars are destroyed so the next show starts with an empty map.
        foreach (var tId in m_dicRoleHp.Keys)
        {
            GameObject.Destroy(m_dicRoleHp[tId].gameObject);
        }

        m_dicRoleHp.Clear();

        // Removal uses the same event names and handlers as OnShow so that those listeners are
        // unregistered.
        SingletonNoMono<MessageCenter>.Instance.RemoveListener<DynamicLevelData>("LevelData_Evt", OnLevelDataHandler);
        SingletonNoMono<MessageCenter>.Instance.RemoveListener<bool>("Win_Evt", OnShowGameResult);
        SingletonNoMono<MessageCenter>.Instance.RemoveListener<DropData>("Drop_AnimEnd_Evt", MoveEnd);
    }

    #region [响应函数]

    /// <summary>
    /// 攻击
    /// </summary>
    /// <param name="go"></param>
    private void OnAttackHandler(GameObject go)
    {
        // Each press goes straight to the player's Attack; this panel makes no cooldown check for
        // it.
        SingletonNoMono<RoleService>.Instance.GetPlayer().Attack();
    }
    
    private void OnNoUseDoNotCare(GameObject go)
    {
    }

    #endregion
}
