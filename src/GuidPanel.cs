/*
 * Drives a scripted tutorial through a step counter, m_iOrderId, which OnShow, Update and
 * ButtonClick all read and advance. For the current step, OnShow hides a real control on another
 * panel and shows a copy of it on this overlay, with a finger effect pointing at the copy.
 * Clicking the copy does the real control's job, turns the original back on and increments the
 * step. Where the next step stays on the same screen, the click also hides and reshows this panel
 * so OnShow runs for the new step. Some steps also bump pGuidId and save the player data, and step
 * 13 clears pIsGuid.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class GuidPanel : AbstractPanel
{
    #region 组件
    private Text textDialogue;//对话文字信息
    /// <summary>
    /// Current tutorial step, shared by every instance because it is static; the steps handled here
    /// run from 0 to 13, and each handler acts only when the value matches its own step.
    /// </summary>
    public static int m_iOrderId { get; set; }
    private GuidEnum m_GuidEnum;//操作类型，部分教学步骤需要玩家操作比如点击图标，部分不需要   
    private GameObject dialogueFrameObj;//对话框anchoredposition
    private GameObject maskObj;//mask遮罩节点
    #endregion
    #region button
    private UIButton btnDialogue;//对话按钮
    private UIButton btnBegin;//开始游戏
    private UIButton btnAttack;//攻击按钮
    private UIButton btnClose;//关闭按钮
    private UIButton btnRole;//角色页面
    private UIButton btnUpgrade;//升级
    private UIButton btnSkill1;//大校技能
    private SetRendererOrder btnBeginRendererOrder;//开始按钮层级
    private GameObject effFingerObj;//手指动效对象
    private SetRendererOrder effFingerRendererOrder;//手指动效层级
    #endregion
    
    #region 对话框位置
    /// <summary>
    /// Player position captured when step 5 is shown; Update compares the live position against it
    /// to detect the first move.
    /// </summary>
    private Vector3 vec3InitPlayerPos = new Vector3();//角色初始位置
    //测试1: 欢迎来到斗龙战士的世界
    private string dialogue1 = "欢迎来到斗龙战士的世界";
    //测试2: 远古魔物星印罗盘降临到龙武族六越山
    private string dialogue2 = "远古魔物星印罗盘降临到龙武族六越山";
    //测试3: 罗盘罗盘的主人恶魔天魁即将复活
    private string dialogue3 = "罗盘的主人恶魔天魁即将复活";
    //测试4: 这样会祸害人类及星龙两界
    private string dialogue4 = "这样会祸害人类及星龙两界";
    //测试5: 我的斗龙战士，快去战斗吧！
    private string dialogue5 = "我的斗龙战士，快去战斗吧！";
    //测试6: 这里控制移动
    private string dialogue6 = "这里控制移动";
    //测试7: 斗龙战士，快攻击敌人吧
    private string dialogue7 = "斗龙战士，快攻击敌人吧";
    //测试8: 敌人会越来越强大
    private string dialogue8 = "敌人会越来越强大";
    //测试9: 让我们一起升级吧
    private string dialogue9 = "让我们一起升级吧";
    //测试10：升级吧，我的斗龙战士
    private string dialogue10 = "升级吧，我的斗龙战士";
    //测试11：斗龙战士，继续战斗吧！
    private string dialogue11 = "斗龙战士，继续战斗吧！";

    //测试1位置
    private Vector3 dialogueFramePos1 = new Vector3(264, -82, 0);
    //测试2位置
    private Vector3 dialogueFramePos2 = new Vector3(-311, 71, 0);
    //测试3位置
    private Vector3 dialogueFramePos3 = new Vector3(85, -109, 0);
    #endregion

    /// <summary>
    /// Looks up every overlay control once. All buttons share ButtonClick, which tells them apart
    /// by GameObject. Every button except the begin and dialogue copies starts hidden.
    /// SetRendererOrder is added to the finger effect and to the begin button's effect so their
    /// draw order can later be raised above this canvas.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        textDialogue = transform.Find("DialogueFrame/Text").GetComponent<Text>();
        dialogueFrameObj = transform.Find("DialogueFrame").gameObject;

        btnBegin = GetComponent<UIButton>("BtnBegin");
        btnBegin.OnBindEventClick(ButtonClick);

        btnAttack = GetComponent<UIButton>("BtnAttack");
        btnAttack.OnBindEventClick(ButtonClick);
        btnAttack.gameObject.SetActive(false);

        btnClose = GetComponent<UIButton>("BtnClose");
        btnClose.OnBindEventClick(ButtonClick);
        btnClose.gameObject.SetActive(false);

        btnRole = GetComponent<UIButton>("BtnRole");
        btnRole.OnBindEventClick(ButtonClick);
        btnRole.gameObject.SetActive(false);

        btnUpgrade = GetComponent<UIButton>("BtnUpgrade");
        btnUpgrade.OnBindEventClick(ButtonClick);
        btnUpgrade.gameObject.SetActive(false);

        btnSkill1 = GetComponent<UIButton>("BtnSkill1");
        btnSkill1.OnBindEventClick(ButtonClick);
        btnSkill1.gameObject.SetActive(false);

        effFingerObj = transform.Find("UI_5005").gameObject;

        effFingerRendererOrder = effFingerObj.AddComponent<SetRendererOrder>();

        btnBeginRendererOrder = transform.Find("BtnBegin/UI_5003").gameObject.AddComponent<SetRendererOrder>();

        btnDialogue = GetComponent<UIButton>("BtnDialogue");
        btnDialogue.OnBindEventClick(ButtonClick);

        maskObj = transform.Find("Mask").gameObject;
    }

    #region 显示逻辑
    protected override void OnShow()
    {
        base.OnShow();

        // Each branch sets up one step. Steps 1, 2, 6 and 9 have no branch because the clicks or
        // the Update check that reach them set up the screen directly. Most branches start with
        // ResetData so that only the controls their step needs end up visible.
        if (m_iOrderId == 0)//未激活剧情指南
        {
            ResetData();
            textDialogue.text = dialogue1;
            btnDialogue.gameObject.SetActive(true);
        }
        else if(m_iOrderId == 3)//触发第一关时
        {
            textDialogue.text = dialogue4;
            btnDialogue.gameObject.SetActive(false);
            ShowBtnBegin();
            // The real fight button is hidden so that only the copy on this panel, under the
            // finger, can be pressed.
            GameObject.Find("PassSelectPanel/BtnFight").SetActive(false);
        }
        else if(m_iOrderId == 4)//第一关选择
        {
            textDialogue.text = dialogue5;
            btnDialogue.gameObject.SetActive(false);
            ShowBtnBegin();
            GameObject.Find("ChallengePanel/BtnFight").SetActive(false);
        }
        else if (m_iOrderId == 5)//新手第一关触发
        {
            ResetData();
            ShowDialogueFrame(true);
            //记录初始位置
            vec3InitPlayerPos = SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position;
            // In the in-game steps the finger uses canvas order + 2, one above the +1 used on the
            // menu screens.
            EffFingerPos(new Vector3(-513, -229, 0), mCanvas.sortingOrder + 2);
            btnBegin.gameObject.SetActive(false);
            textDialogue.text = dialogue6;
            btnDialogue.gameObject.SetActive(false);
            // Unlike the other steps, the mask is turned off here, which leaves the game screen
            // uncovered while Update waits for the player to move.
            maskObj.SetActive(false);
        }
        else if(m_iOrderId == 7)//新手第一关胜利
        {
            ResetData();
            maskObj.SetActive(true);
            ShowDialogueFrame(false);
            btnClose.gameObject.SetActive(true);
            EffFingerPos(btnClose.transform.localPosition, mCanvas.sortingOrder + 1);
            // The win panel's own close button is hidden in favour of btnClose; the close click at
            // step 7 turns it back on.
            GameObject.Find("WinPanel/BtnClose").SetActive(false);
            //拉取胜利宝箱
            SingletonMono<GiftManager>.Instance.ShowGift(GiftManager.PopGiftEvent.Event.胜利界面);
        }
        else if(m_iOrderId == 8)//剧情指南第二环节
        {
            ResetData();
            ShowDialogueFrame(true);
            textDialogue.text = dialogue8;
            btnDialogue.gameObject.SetActive(true);
        }
        else if(m_iOrderId == 10)//剧情指南升级角色
        {
            ResetData();
            // The frame is moved to the third stored position after ResetData has centred it, and
            // the mask stays on.
            dialogueFrameObj.transform.localPosition = dialogueFramePos3;
            textDialogue.text = dialogue10;
            GameObject.Find("RoleInfoPanel/BtnUpgrade").SetActive(false);
            btnUpgrade.gameObject.SetActive(true);
            EffFingerPos(btnUpgrade.transform.localPosition, mCanvas.sortingOrder + 1);
        }
        else if(m_iOrderId == 11)//剧情指南开始界面
        {
            ResetData();
            textDialogue.text = dialogue11;
            btnBegin.gameObject.SetActive(true);
            EffFingerPos(btnBegin.transform.localPosition, mCanvas.sortingOrder + 1);
            btnDialogue.gameObject.SetActive(false);
            GameObject.Find("MainPanel/Btn/BtnBegin").SetActive(false);
        }
        else if(m_iOrderId == 12)//剧情指南选择关卡
        {
            ResetData();
            btnBegin.gameObject.SetActive(true);
            EffFingerPos(btnBegin.transform.localPosition, mCanvas.sortingOrder + 1);
            ShowDialogueFrame(false);
            GameObject.Find("PassSelectPanel/BtnFight").SetActive(false);
        }
        else if(m_iOrderId == 13)//剧情指南挑战界面
        {
            // Unlike steps 11 and 12, this branch skips ResetData, so the mask and other controls
            // stay as step 12 left them.
            btnBegin.gameObject.SetActive(true);
            EffFingerPos(btnBegin.transform.localPosition, mCanvas.sortingOrder + 1);
            ShowDialogueFrame(false);
            GameObject.Find("ChallengePanel/BtnFight").SetActive(false);
        }
    }
    #endregion

    #region 直接操作逻辑

    /// <summary>
    /// Runs every frame but only acts at step 5. Any nonzero distance from the recorded start
    /// position counts as movement, and the increment to 6 makes the block run once.
    /// </summary>
    private void Update()
    {
        if (m_iOrderId == 5)
        {
            if (Vector3.Distance(vec3InitPlayerPos, SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position) > 0)
            {
                textDialogue.text = dialogue7;
                btnAttack.gameObject.SetActive(true);

                // The game's real attack button is moved under this panel so it draws with the
                // overlay; the attack click at step 6 moves it back to GamePanel.
                GameObject.Find("UICamera/Canvas/GamePanel/AttackBtn").transform.parent = transform;

                Vector3 temp = btnAttack.transform.localPosition;
                // Detaching and reattaching btnAttack makes it this panel's last child, so it sits
                // above the AttackBtn just moved in; its local position is saved before and
                // restored after.
                btnAttack.transform.parent = null;
                btnAttack.transform.parent = transform;
                btnAttack.transform.localPosition = temp;

                EffFingerPos(new Vector3(535, -254, 0), mCanvas.sortingOrder + 2);
                m_iOrderId++;
            }
        }
    }
    #endregion

    #region 组件触发逻辑
    /// <summary>
    /// Routes by which copy was clicked. Most branches act only on their expected step, so a click
    /// at another step does nothing. The skill branch acts at any step, and the dialogue branch
    /// increments the step on every click.
    /// </summary>
    private void ButtonClick(GameObject go)
    {
        if(go == btnUpgrade.gameObject)
        {
            if (m_iOrderId == 10)
            {
                //开启角色升级界面
                GameObject.Find("UICamera/Canvas/RoleInfoPanel").transform.Find("BtnUpgrade").gameObject.SetActive(true);

                btnUpgrade.gameObject.SetActive(false);

                // The upgrade is performed by calling the role info panel's handler directly, and
                // then the guide panel is hidden.
                GameObject.Find("UICamera/Canvas/RoleInfoPanel").GetComponent<RoleInfoPanel>().UpgradeHandler(0);
                Singleton<UIManager>.Instance.HidePanel("GuidPanel");

                m_iOrderId++;

                // pGuidId is bumped and saved here and in the step 7 close branch.
                DataCenter.Instance.Get_PlayerData().pGuidId += 1;
                DataCenter.Instance.Get_PlayerData().Save();
            }
        }
        else if(go == btnRole.gameObject)
        {
            if (m_iOrderId == 9)
            {
                GameObject.Find("MainPanel/Btn").transform.Find("BtnRole").gameObject.SetActive(true);

                btnRole.gameObject.SetActive(false);

                Singleton<UIManager>.Instance.ShowPanel("RoleInfoPanel"); 
                
                Singleton<UIManager>.Instance.ShowPanel("RolePanel");  

                Singleton<UIManager>.Instance.ShowPanel("TreasurePanel");  

                Singleton<UIManager>.Instance.HidePanel("MainPanel");

                m_iOrderId++;
                //必须放在最后刷新UI
                Singleton<UIManager>.Instance.HidePanel("GuidPanel");
                // Showing the panel again after the increment lets OnShow set up step 10 on the
                // role screen.
                Singleton<UIManager>.Instance.ShowPanel("GuidPanel");
            }
        }
        else if(go == btnClose.gameObject)
        {
            if (m_iOrderId == 7)//剧情指南胜利退出界面
            {
                btnClose.gameObject.SetActive(false);
                //Win界面的关闭按钮
                GameObject.Find("UICamera/Canvas/WinPanel").transform.Find("BtnClose").gameObject.SetActive(true);
                //关闭胜利界面
                Singleton<UIManager>.Instance.HidePanel("WinPanel");
                SingletonNoMono<GameSceneManager>.Instance.TimeResume();
                SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(true);
                SingletonNoMono<GameSceneManager>.Instance.LoadNextScene("Main");
                Singleton<UIManager>.Instance.HidePanel("GuidPanel");

                m_iOrderId++;
                DataCenter.Instance.Get_PlayerData().pGuidId += 1;
                DataCenter.Instance.Get_PlayerData().Save();
            }
        }
        else if(go == btnSkill1.gameObject)
        {
            //角色技能
            List<int> skillIdList = DataCenter.Instance.Get_LevelData().pAtkSkillList;
            // The level's attack skill list must hold at least four entries, since index 3 is
            // read.
            SingletonNoMono<RoleService>.Instance.GetPlayer().UseSkill(skillIdList[3]);
            btnSkill1.gameObject.SetActive(false);
            effFingerObj.SetActive(false);
        }
        else if (go == btnAttack.gameObject)
        {
            if (m_iOrderId == 6)
            {
                //攻击
                btnAttack.gameObject.SetActive(false);

                ShowDialogueFrame(false);

                btnSkill1.gameObject.SetActive(true);
                EffFingerPos(btnSkill1.transform.localPosition, mCanvas.sortingOrder + 2);

                // Returns the game's AttackBtn to GamePanel, undoing the move made in Update;
                // monsters are loaded only once the player has pressed attack.
                this.transform.Find("AttackBtn").parent = GameObject.Find("UICamera/Canvas/GamePanel").transform;
                //加载怪物
                LoadMonsterEditor.Instance.LoadParagraph(DataCenter.Instance.Get_PlayerData().pLevelConfigId);

                m_iOrderId++;
            }

        }
        else if (go == btnBegin.gameObject)
        {
            // The begin copy serves three screens in two passes: steps 2 and 11 on the main menu,
            // 3 and 12 on level select, and 4 and 13 on the challenge screen.
            if (m_iOrderId == 2 || m_iOrderId == 11)
            {
                GameObject.Find("MainPanel/Btn").transform.Find("BtnBegin").gameObject.SetActive(true);

                Singleton<UIManager>.Instance.ShowPanel("PassSelectPanel");

                Singleton<UIManager>.Instance.ShowPanel("TreasurePanel");

                Singleton<UIManager>.Instance.HidePanel("MainPanel");

                m_iOrderId++;
                //必须放在最后刷新UI
                Singleton<UIManager>.Instance.HidePanel("GuidPanel");
                Singleton<UIManager>.Instance.ShowPanel("GuidPanel");
            }
            else if (m_iOrderId == 3 || m_iOrderId == 12)
            {
                GameObject.Find("UICamera/Canvas/PassSelectPanel").transform.Find("BtnFight").gameObject.SetActive(true);

                Singleton<UIManager>.Instance.ShowPanel("ChallengePanel");
                Singleton<UIManager>.Instance.ShowPanel("RolePanel");

                Singleton<UIManager>.Instance.HidePanel("PassSelectPanel");

                m_iOrderId++;
                //必须放在最后刷新UI
                Singleton<UIManager>.Instance.HidePanel("GuidPanel");
                Singleton<UIManager>.Instance.ShowPanel("GuidPanel");
            }
            else if(m_iOrderId == 4 || m_iOrderId == 13)
            {
                GameObject.Find("UICamera/Canvas/ChallengePanel").transform.Find("BtnFight").gameObject.SetActive(true);
                
                // Every menu panel is hidden before the Game2 scene loads. The guide panel is
                // hidden too, and this branch does not advance the step. On step 13, pIsGuid is
                // cleared and saved.
                Singleton<UIManager>.Instance.HidePanel("DemoPanel");
                Singleton<UIManager>.Instance.HidePanel("ChallengePanel");
                Singleton<UIManager>.Instance.HidePanel("TreasurePanel");
                Singleton<UIManager>.Instance.HidePanel("GiftPanel");
                Singleton<UIManager>.Instance.HidePanel("ShopPanel");
                Singleton<UIManager>.Instance.HidePanel("GetPanel");
                Singleton<UIManager>.Instance.HidePanel("PassSelectPanel");
                Singleton<UIManager>.Instance.HidePanel("RolePanel");
                Singleton<UIManager>.Instance.HidePanel("MainPanel");
                ChallengePanel.SetFightRole();
                SingletonNoMono<GameSceneManager>.Instance.LoadNextScene("Game2");

                Singleton<UIManager>.Instance.HidePanel("GuidPanel");
                if(m_iOrderId == 13)
                {
                    DataCenter.Instance.Get_PlayerData().pIsGuid = false;
                    DataCenter.Instance.Get_PlayerData().Save();
                }
            }
        }
        else if (go == btnDialogue.gameObject)
        {
            // Dialogue clicks walk steps 0 and 1 through the opening lines and take step 8 to the
            // role button; the increment at the end runs for any step.
            if (m_iOrderId == 0)//第一步
            {
                textDialogue.text = dialogue2;
            }
            else if (m_iOrderId == 1)//第二步
            {
                dialogueFrameObj.transform.localPosition = dialogueFramePos1;
                textDialogue.text = dialogue3;
                // ShowBtnBegin hides the dialogue button, so step 2 can only be left through the
                // begin copy.
                ShowBtnBegin();
                GameObject.Find("MainPanel/Btn/BtnBegin").SetActive(false);
            }
            else if (m_iOrderId == 8)//第10步
            {
                dialogueFrameObj.transform.localPosition = dialogueFramePos2;
                btnDialogue.gameObject.SetActive(false);
                GameObject.Find("MainPanel/Btn/BtnRole").SetActive(false);
                maskObj.SetActive(true);
                textDialogue.text = dialogue9;
                btnRole.gameObject.SetActive(true);

                EffFingerPos(btnRole.transform.localPosition, mCanvas.sortingOrder + 1);
            }
            m_iOrderId++;
        }
    }
    #endregion

    /// <summary>
    /// 显示手指动效
    /// </summary>
    /// <param name="_localPos">显示坐标</param>
    /// <param name="_sortingOrder">显示层级</param>
    private void EffFingerPos(Vector3 _localPos, int _sortingOrder)
    {
        // Moves the single finger effect and sets its draw order, so each call takes the pointer
        // away from any earlier target.
        effFingerObj.SetActive(true);
        effFingerObj.transform.localPosition = _localPos;
        effFingerRendererOrder.SetSortingOrder(_sortingOrder);
    }
    /// <summary>
    /// 显示开始按钮，并设置具体行为
    /// </summary>
    private void ShowBtnBegin()
    {
        btnBegin.gameObject.SetActive(true);

        // The begin button's effect goes at canvas order + 1 and the finger one above it; a canvas
        // order of 10 gives 11 and 12.
        int sortingOrder = mCanvas.sortingOrder + 1;
        btnBeginRendererOrder.SetSortingOrder(sortingOrder);

        btnDialogue.gameObject.SetActive(false);
        sortingOrder++;
        EffFingerPos(btnBegin.transform.localPosition, sortingOrder);
    }
    /// <summary>
    /// 显示对话框和文字
    /// </summary>
    /// <param name="_active">显示状态</param>
    private void ShowDialogueFrame(bool _active)
    {
        textDialogue.gameObject.SetActive(_active);
        dialogueFrameObj.SetActive(_active);
    }
    /// <summary>
    /// 重置数据
    /// </summary>
    private void ResetData()
    {
        // Brings the overlay back to a baseline: frame centred with its text showing, mask on,
        // every button copy and the finger hidden. Callers then switch on what their step needs.
        dialogueFrameObj.transform.localPosition = new Vector3();
        maskObj.SetActive(true);
        ShowDialogueFrame(true);
        btnDialogue.gameObject.SetActive(false);
        btnBegin.gameObject.SetActive(false);
        btnAttack.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(false);
        btnRole.gameObject.SetActive(false);
        btnUpgrade.gameObject.SetActive(false);
        btnSkill1.gameObject.SetActive(false);
        effFingerObj.SetActive(false);
    }
}
