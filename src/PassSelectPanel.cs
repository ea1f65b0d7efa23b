/*
 * Shows stage selection in two modes, common and elite, each with its own scroll content. OnInit
 * binds the buttons, attaches a sorting-controlled effect under each content and records each
 * content's starting position. OnShow switches the music, rebuilds the grid with
 * PassSelectLevel.Init, activates the current mode and scrolls both contents toward the furthest
 * open level. The switch button toggles modes with a transition effect and a one-second lock.
 * Close returns to MainPanel, and fight moves on to the challenge panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class PassSelectPanel : AbstractPanel
{
    /// <summary>
    /// Current mode index: 0 for common and 1 for elite. It matches the LevelModel values and the
    /// indexes of m_lstCurRectPos.
    /// </summary>
    public int m_iCurModel { get; private set; }
    private UIButton btnClose;
    private UIButton btnFight;
    private UIButton btnSwitch;
    private Transform modelCommon;
    private Transform modelElite;
    private PassSelectLevel passSelectLevel;
    /// <summary>
    /// Set while a mode switch is in progress, so further switch clicks are ignored until
    /// DelayedChangeModel finishes.
    /// </summary>
    private bool m_bIsLockSwitchBtn;

    private int m_iMoveViewDis = -1320;

    private int m_iMoveViewLevelCount = 5;

    /// <summary>
    /// Horizontal distance the content moves per level when OnShow scrolls it.
    /// </summary>
    private int m_iLevelItemDis = 250;

    private RectTransform commonRectTransform;
    private RectTransform eliteRectTransform;
    /// <summary>
    /// Starting content positions, captured once in OnInit, with common at index 0 and elite at 1.
    /// OnShow offsets from these, so repeated shows do not add up.
    /// </summary>
    private List<Vector3> m_lstCurRectPos = new List<Vector3>();

    private SetRendererOrder commonEffect;
    private SetRendererOrder eliteEffect;

    private void OnEnable() {

    }
    /// <summary>
    /// 模式枚举
    /// </summary>
    public enum LevelModel {
        Common,
        Elite
    }

    protected override void OnInit() {
        base.OnInit();
        btnClose = GetComponent<UIButton>("BtnClose");
        btnClose.OnBindEventClick(ButtonClick);
        btnFight = GetComponent<UIButton>("BtnFight");
        btnFight.OnBindEventClick(ButtonClick);
        btnSwitch = GetComponent<UIButton>("BtnSwitch");
        btnSwitch.OnBindEventClick(ButtonClick);
        modelCommon = transform.Find("ModelCommon");
        modelElite = transform.Find("ModelElite");
        GameObject commonEff = SingletonNoMono<ResourceManager>.Instance.CreateGameObject("Prefabs/Effects/"+EffectNameDef.PASSSELECT_COMMON_EFFECT);
        commonEffect = commonEff.AddComponent<SetRendererOrder>();
        commonEff.transform.parent = modelCommon.Find("PassScrollView/Content");
        commonEff.transform.localEulerAngles = Vector3.zero;
        commonEff.transform.localScale = Vector3.one;
        commonEff.transform.localPosition = new Vector3(638, 0, 0);
        GameObject eliteEff = SingletonNoMono<ResourceManager>.Instance.CreateGameObject("Prefabs/Effects/"+EffectNameDef.PASSSELECT_ELITE_EFFECT);
        eliteEffect = eliteEff.AddComponent<SetRendererOrder>();
        eliteEff.transform.parent = modelElite.Find("PassScrollView/Content");
        eliteEff.transform.localEulerAngles = Vector3.zero;
        eliteEff.transform.localScale = Vector3.one;
        eliteEff.transform.localPosition = new Vector3(638, 0, 0);
        passSelectLevel = transform.Find("PassSelectLevel").GetComponent<PassSelectLevel>();
        commonRectTransform = modelCommon.Find("PassScrollView/Content").GetComponent<RectTransform>();
        m_lstCurRectPos.Add(commonRectTransform.localPosition);
        eliteRectTransform = modelElite.Find("PassScrollView/Content").GetComponent<RectTransform>();
        m_lstCurRectPos.Add(eliteRectTransform.localPosition);
    }

    protected override void OnShow() {
        base.OnShow();
        AudioManager.Instance.StopBackground();
        AudioManager.Instance.PlayAudio(AudioNameDef.BACKGROUND_5, true, true, AudioType.BgMusic);
        // Init must run before ChangeModel, which reads the current mode's selected item from the
        // list that Init fills.
        passSelectLevel.Init();
        ChangeModel(m_iCurModel);
        Singleton<UIManager>.Instance.ShowPanel("GiftBtnPanel", "PassSelectPanel");
        Dictionary<int, UISelectLevelData> commonLevelDic = DataCenter.Instance.Get_PlayerData().m_dicOpenLevel[0];
        // This takes the levelId stored under key Count-1, so the open-level keys must run from 0
        // without gaps. An empty dictionary would look up key -1 and throw.
        int maxLevelIndex1 = commonLevelDic.Count - 1;
        Vector3 commonRectPos = m_lstCurRectPos[0];
        int maxCommonLevelId = commonLevelDic[maxLevelIndex1].levelId;

        // Example: a highest open id of 7 gives a move index of 5 and shifts the content 1250 left
        // of its start. Ids of 18 or more cap at a move index of 16, and ids of 2 or less leave
        // the content unshifted.
        if (maxCommonLevelId >= 18)
        {
            maxCommonLevelId = 18;
        }

        int commonMoveIndex = maxCommonLevelId - 2;
        if (commonMoveIndex <= 0)
        {
            commonMoveIndex = 0;
        }
        
        commonRectTransform.localPosition = new Vector3(commonRectPos.x + commonMoveIndex * -m_iLevelItemDis, commonRectPos.y, commonRectPos.z);

        Dictionary<int, UISelectLevelData> eliteLevelDic = DataCenter.Instance.Get_PlayerData().m_dicOpenLevel[1];
        int maxLevelIndex2 = eliteLevelDic.Count - 1;
        Vector3 eliteRectPos = m_lstCurRectPos[1];
        int maxEliteLevelId = eliteLevelDic[maxLevelIndex2].levelId;

        
        if (maxEliteLevelId >= 18)
        {
            maxEliteLevelId = 18;
        }

        int eliteMoveIndex = maxEliteLevelId - 2;
        if (eliteMoveIndex <= 0)
        {
            eliteMoveIndex = 0;
        }
        eliteRectTransform.localPosition = new Vector3(eliteRectPos.x + eliteMoveIndex * -m_iLevelItemDis, eliteRectPos.y, eliteRectPos.z);

        // Both effects are sorted one above this panel's canvas.
        int commonSortingOrder = mCanvas.sortingOrder + 1;
        commonEffect.SetSortingOrder(commonSortingOrder);
        eliteEffect.SetSortingOrder(commonSortingOrder);
    }

    private void ButtonClick(GameObject go) {
        if (go == btnClose.gameObject) {
            Hide();
            Singleton<UIManager>.Instance.ShowPanel("MainPanel");
            Singleton<UIManager>.Instance.ShowPanel("TreasurePanel");
            AudioManager.Instance.StopBackground();
            AudioManager.Instance.PlayAudio(AudioNameDef.BACKGROUND, true, true, AudioType.BgMusic);
        }
        else if (go == btnFight.gameObject) {
            Singleton<UIManager>.Instance.ShowPanel("ChallengePanel");
            Singleton<UIManager>.Instance.ShowPanel("RolePanel");
            Singleton<UIManager>.Instance.HidePanel("PassSelectPanel");
        }
        else if (go == btnSwitch.gameObject) {
            // 普通关还未通关
            int cLevel = 0;

            


            // From the common mode, the switch is refused with a tip until common-level key 3 is
            // open. The elite mode can always switch back.
            if (m_iCurModel == cLevel && !DataCenter.Instance.Get_PlayerData().m_dicOpenLevel[cLevel].ContainsKey(3)) {
                TipPanel panel = (TipPanel)(Singleton<UIManager>.Instance.ShowPanel("TipPanel"));
                panel.SetContent("提示", "通关第3关后解锁哦");
                return;
            }
            if (!m_bIsLockSwitchBtn) {
                m_bIsLockSwitchBtn = true;
                // Toggles 0 to 1 and 1 back to 0. The index advances now, and the visible content
                // follows after the delay.
                m_iCurModel++;
                if (m_iCurModel >= 2) {
                    m_iCurModel = 0;
                }
                GameObject go1 = null;
                if (m_iCurModel == cLevel) {
                    go1 = SingletonNoMono<ResourceManager>.Instance.CreateGameObject("Prefabs/Effects/"+EffectNameDef.CHANGE_NORMAL_STYLE);
                }
                else {
                    go1 = SingletonNoMono<ResourceManager>.Instance.CreateGameObject("Prefabs/Effects/"+EffectNameDef.CHANGE_HARD_STYLE);
                }
                go1.transform.parent = this.transform.Find("EffectCamera");
                go1.transform.localPosition = Vector3.zero;
                go1.transform.localEulerAngles = Vector3.zero;
                go1.transform.localScale = Vector3.one;
                // The transition effect gets an m_fDestroyTime of 1.3 seconds.
                go1.AddComponent<DestroyMyObject>().m_fDestroyTime = 1.3f;
                StartCoroutine(DelayedChangeModel(m_iCurModel));
            }
        }
    }

    private void CreateFogEffect() {

    }
    /// <summary>
    /// 改变关卡模式
    /// </summary>
    /// <param name="_modelId">0,简单模式，1，共困难模式</param>
    private void ChangeModel(int _modelId) {
        if (_modelId == (int)LevelModel.Common) {
            ChangeImage("BtnSwitch", "jy");
            modelCommon.gameObject.SetActive(true);
            modelElite.gameObject.SetActive(false);
        }
        else if (_modelId == (int)LevelModel.Elite) {
            ChangeImage("BtnSwitch", "pt");
            modelCommon.gameObject.SetActive(false);
            modelElite.gameObject.SetActive(true);
        }
        // Moves the highlight under this mode's selected item and saves that item as the chosen
        // level, so the saved mode and level follow the visible mode.
        passSelectLevel.m_effTrans.parent = passSelectLevel.m_lstCurSelectItem[_modelId].transform;
        passSelectLevel.m_effTrans.position = passSelectLevel.m_lstCurSelectItem[_modelId].transform.position;
        passSelectLevel.m_lstCurSelectItem[_modelId].SetLevelID();
    }

    IEnumerator DelayedChangeModel(int _modelId) {
        // The view changes half a second after the click, and the lock is released half a second
        // after that, one second in all.
        yield return new WaitForSeconds(0.5f);
        ChangeModel(_modelId);
        yield return new WaitForSeconds(0.5f);
        m_bIsLockSwitchBtn = false;
    }

    // 改变图片
    private void ChangeImage(string _perfabsName, string _name) {
        Image image = transform.Find(_perfabsName).GetComponent<Image>();
        image.sprite = Resources.Load("UITextrues/" + _name, typeof(Sprite)) as Sprite;
    }
    
}
