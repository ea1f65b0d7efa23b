/*
 * Represents one level slot. SetData stores the slot's mode, level and config ids and its star
 * count, then shows it as locked, selected or open. Open and selected slots get a UIButton. Its
 * click makes the slot the mode's current selection, moves the shared highlight, saves the choice
 * via SetLevelID and runs an optional callback. CreateInit caches the Image and its first sprite
 * so that ResetImage can undo ChangeImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassSelectLevelItem : MonoBehaviour {
    public PassSelectLevel passSelectLevel { get; set; }
    public delegate void CallBack();
    private UIButton uiButton;
    private int m_iModelId;
    private int m_iConfigId;
    private int m_iLevelId;
    private int m_iStartCount;
    private CallBack btnCallBack;

    private Image image;
    private Sprite sprite;
    // Use this for initialization
    void Start() {
        CreateInit();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The second argument is the stage position and the third the stage id. State 0 is locked, 1
    /// is selected, anything else is open.
    /// </summary>
    public void SetData(int _modelId,int _levelId,int _ConfigId,int _state,int _startCount) {
        m_iModelId = _modelId;
        m_iConfigId = _ConfigId;
        m_iLevelId = _levelId;
        m_iStartCount = _startCount;
        Transform starBg = transform.Find("StarBg");
        Transform starBg2 = transform.Find("StarBg2");
            // 关闭
        if (_state == 0) {
            starBg.gameObject.SetActive(false);
            starBg2.gameObject.SetActive(false);
            ChangeImage("bd");
            
        }
        else if (_state == 1) {
            RegisterBtn(); 
            // With zero stars, both star backgrounds stay hidden.
            if (m_iStartCount == 0) {
                starBg.gameObject.SetActive(false);
                starBg2.gameObject.SetActive(false);
            }
            else {
                // 设置星级
                starBg.gameObject.SetActive(true);
                starBg2.gameObject.SetActive(true);
                int index = 0;
                // Stars are lit from the last child backwards. With 3 children and 2 stars,
                // children 2 and 1 are shown and child 0 is hidden. A star count above the child
                // count lights all of them.
                for (int i = starBg2.childCount - 1; i >= 0; i--) {
                    if (index < m_iStartCount) {
                        starBg2.GetChild(i).gameObject.SetActive(true);
                    }
                    else {
                        starBg2.GetChild(i).gameObject.SetActive(false);
                    }
                    index++;
                }
            }
        } 
        else {
            // Open slots get the same button and star display as selected ones. Which slot is
            // selected is tracked by PassSelectLevel, not here.
            RegisterBtn();
            if (m_iStartCount == 0)
            {
                starBg.gameObject.SetActive(false);
                starBg2.gameObject.SetActive(false);
            }
            else
            {
                // 设置星级
                starBg.gameObject.SetActive(true);
                starBg2.gameObject.SetActive(true);
                int index = 0;
                for (int i = starBg2.childCount - 1; i >= 0; i--)
                {
                    if (index < m_iStartCount)
                    {
                        starBg2.GetChild(i).gameObject.SetActive(true);
                    }
                    else
                    {
                        starBg2.GetChild(i).gameObject.SetActive(false);
                    }
                    index++;
                }
            }
        }
    }

    /// <summary>
    /// 包装按钮
    /// </summary>
    public void RegisterBtn() {
        // An existing UIButton is reused before the click is bound.
        uiButton = this.gameObject.GetComponent<UIButton>();
        if (uiButton == null) {
            uiButton = this.gameObject.AddComponent<UIButton>();
        }
        uiButton.OnBindEventClick(ButtonClick);
    }

    /// <summary>
    /// 按钮监听
    /// </summary>
    /// <param name="go"></param>
    public void ButtonClick(GameObject go) {
        // Replaces the selection for this slot's mode. m_lstCurSelectItem must already hold an
        // entry at that index from PassSelectLevel.Init.
        passSelectLevel.m_lstCurSelectItem[m_iModelId] = this;
        passSelectLevel.m_effTrans.position = transform.position;
        SetLevelID();
        if (btnCallBack != null) {
            btnCallBack();
        }
    }
    
    /// <summary>
    /// 选中关卡
    /// </summary>
    public void SetLevelID() {
        // Saves the choice, including plstSelectLevelId for the mode, which PassSelectLevel.Init
        // reads to restore the selection next time.
        DataCenter.Instance.Get_PlayerData().pLevelConfigId = m_iConfigId;
        DataCenter.Instance.Get_PlayerData().pLevelModelId = m_iModelId;
        DataCenter.Instance.Get_PlayerData().pLevelId = m_iLevelId;
        DataCenter.Instance.Get_PlayerData().plstSelectLevelId[m_iModelId] = m_iLevelId;
        DataCenter.Instance.Get_PlayerData().Save();
    }

    /// <summary>
    /// 改变图片
    /// </summary>
    /// <param name="_name"></param>
    private void ChangeImage(string _name) {
        // CreateInit runs before the swap, so the original sprite is captured before it is
        // overwritten.
        CreateInit();
        image.sprite = Resources.Load("UITextrues/" + _name, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// 恢复原状
    /// </summary>
    public void ResetImage() {
        CreateInit();
        image.sprite = sprite;
    }

    private void CreateInit() {
        // The sprite is captured only once, so later sprite changes never replace the remembered
        // original.
        if (image == null) {
            image = this.GetComponent<Image>();
        }
        if (sprite == null) {
            sprite = image.sprite;
        }
    }

    public void SetBtnCallBack(CallBack _callBack) {
        btnCallBack = _callBack;
    }
}
