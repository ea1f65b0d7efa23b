/*
 * Fills one row of a stat-comparison widget from role data rows. Init caches three fill images and
 * two labels by child path, and must run before SetData, which writes to them. SetData derives the
 * current, next and cap row ids from one role id, reads hp, attack or crit rate from those rows by
 * type, shows the current and next values as text and sets the three bars as fractions.
 */
using UnityEngine;
using UnityEngine.UI;

//属性信息项
public class PropertyItem : MonoBehaviour
{
    //当前等级进度
    private Image m_CurLvProgress;

    //后一级等级进度
    private Image m_NextLvProgress;

    //满级进度
    private Image m_MaxLvProgress;

    //当前等级文本
    private Text m_CurLvTxt;

    //后一级等级文本
    private Text m_NextLvTxt;

    public PropertyItem() { }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Paths are relative to this object's transform, so the row must keep the Process/Now,
        // Process/Next, Process/Max, Num1 and Num2 children.
        m_CurLvProgress = transform.Find("Process/Now").GetComponent<Image>();
        m_NextLvProgress = transform.Find("Process/Next").GetComponent<Image>();
        m_MaxLvProgress = transform.Find("Process/Max").GetComponent<Image>();
        m_CurLvTxt = transform.Find("Num1").GetComponent<Text>();
        m_NextLvTxt = transform.Find("Num2").GetComponent<Text>();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="type">0:Hp, 1:物攻, 2:暴击</param>
    public void SetData(int roleId, int type)
    {
        // Ids group in blocks of 100 with the level offset in the last two digits; e.g. 110105 has
        // block 110100, next 110106 and cap 110120. At offset 20 the next offset would be 21, so
        // the next id stays at the role id.
        int nextLevelId = roleId + 1;
        int levelOffset = nextLevelId - (roleId / 100 * 100);
        if (levelOffset >= 21)
        {
            nextLevelId = roleId;
        }
        int maxLevelId = (roleId / 100 * 100) + 20;
        levelOffset = roleId - (roleId / 100 * 100);
        // Offset 0 is shown as level 1, with level 2 as the next.
        if (levelOffset == 0)
        {
            roleId += 1;
            nextLevelId = roleId + 1;
        }

        // All four rows must exist in the dictionary for every id derived above.
        RoleData curRoleData = RoleData.GetRoleDataDic()[roleId];
        RoleData addOneRoleData = RoleData.GetRoleDataDic()[nextLevelId];
        RoleData maxLvRoleData = RoleData.GetRoleDataDic()[maxLevelId];
        //玩家最高属性
        RoleData palyerMaxProperty = RoleData.GetRoleDataDic()[110120];//用于计算比率

        if (type == 0)//hp
        {
            m_CurLvTxt.text = curRoleData.hp.ToString();
            m_NextLvTxt.text = addOneRoleData.hp.ToString();
            // Next equal to current means the cap is reached, so only the full max bar is drawn.
            if (nextLevelId == roleId)
            {
                m_CurLvProgress.fillAmount = 0.0f;
                m_NextLvProgress.fillAmount = 0.0f;
                m_MaxLvProgress.fillAmount = 1.0f;
            }
            else
            {
                // Current and next bars are shares of this block's cap, and the max bar is the
                // cap's share of row 110120. Multiplying by 1.0f makes the division
                // floating-point.
                m_CurLvProgress.fillAmount = curRoleData.hp * 1.0f / maxLvRoleData.hp;
                m_NextLvProgress.fillAmount = addOneRoleData.hp * 1.0f / maxLvRoleData.hp;
                m_MaxLvProgress.fillAmount = maxLvRoleData.hp * 1.0f / palyerMaxProperty.hp;
            }
        }
        else if (type == 1)//物攻
        {
            m_CurLvTxt.text = curRoleData.attack.ToString();
            m_NextLvTxt.text = addOneRoleData.attack.ToString();
            if (nextLevelId == roleId)
            {
                m_CurLvProgress.fillAmount = 0.0f;
                m_NextLvProgress.fillAmount = 0.0f;
                m_MaxLvProgress.fillAmount = 1.0f;
            }
            else
            {
                m_CurLvProgress.fillAmount = curRoleData.attack * 1.0f / maxLvRoleData.attack;
                m_NextLvProgress.fillAmount = addOneRoleData.attack * 1.0f / maxLvRoleData.attack;
                m_MaxLvProgress.fillAmount = maxLvRoleData.attack * 1.0f / palyerMaxProperty.attack;
            }
        }
        else if (type == 2)//暴击
        {
            // Crit rate gets a percent sign appended. Any type other than 0, 1 or 2 leaves the row
            // unchanged.
            m_CurLvTxt.text = string.Format("{0}%", curRoleData.critRate.ToString());
            m_NextLvTxt.text = string.Format("{0}%", addOneRoleData.critRate.ToString());
            if (nextLevelId == roleId)
            {
                m_CurLvProgress.fillAmount = 0.0f;
                m_NextLvProgress.fillAmount = 0.0f;
                m_MaxLvProgress.fillAmount = 1.0f;
            }
            else
            {
                m_CurLvProgress.fillAmount = curRoleData.critRate * 1.0f / maxLvRoleData.critRate;
                m_NextLvProgress.fillAmount = addOneRoleData.critRate * 1.0f / maxLvRoleData.critRate;
                m_MaxLvProgress.fillAmount = maxLvRoleData.critRate * 1.0f / palyerMaxProperty.critRate;
            }
        }
    }
}
