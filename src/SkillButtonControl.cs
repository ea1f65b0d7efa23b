/*
 * Drives one skill button. SetSkillId loads the icon and total cooldown and listens on a per-skill
 * "SKILL_<id>" message carrying the remaining cooldown, which sets the fill image. A press uses
 * the skill only when no cooldown remains, and Hide clears that time and removes the listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillButtonControl : MonoBehaviour
{

    private Image m_SkillImg;
    private Image m_CdImg;

    private int m_Id;
    private float m_SkillTime;      // 技能总时间
    private float m_CdLeftTm;       // 技能剩余时间

    private string m_EventTag;

    /// <summary>
    /// Must run before SetSkillId, which uses the images found here. The UIButton is added at
    /// runtime.
    /// </summary>
    public void OnInit()
    {
        // UIButton
        UIButton mBtn = gameObject.AddComponent<UIButton>();
        mBtn.OnBindEventClick(OnButtonDown);
        mBtn.OnBindNotPlayAudio(OnNoUseDoNotCare);

        m_SkillImg = transform.Find("Image").GetComponent<Image>();
        m_CdImg = transform.Find("CDImg").GetComponent<Image>();
    }

    public void SetSkillId(int id)
    {
        m_Id = id;

        m_EventTag = string.Format("SKILL_{0}", id.ToString());
        m_SkillTime = SkillData.GetSkillDataDic()[m_Id].cdTime;

        m_SkillImg.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/{0}", id.ToString()));
        m_SkillImg.SetNativeSize();

        m_CdImg.fillAmount = 0f;
        // Each call adds a listener, so every SetSkillId needs a matching Hide.
        SingletonNoMono<MessageCenter>.Instance.AddListener<float>(m_EventTag, OnCdTimeCheck);
    }

    private void OnCdTimeCheck(float cdTime)
    {
        m_CdLeftTm = cdTime;
        if (m_CdImg != null)
        {
            // The fill is remaining time over total, e.g. 2.5 left of a 10-second cooldown gives
            // 0.25.
            m_CdImg.fillAmount = m_CdLeftTm / m_SkillTime;
        }
    }

    private void OnButtonDown(GameObject go)
    {
        if (m_CdLeftTm <= 0)
        {
            // 技能是否可以使用
            SingletonNoMono<RoleService>.Instance.GetPlayer().UseSkill(m_Id);
        }
    }
    
    private void OnNoUseDoNotCare(GameObject go)
    {
    }

    public void Hide()
    {
        m_CdLeftTm = 0;
        SingletonNoMono<MessageCenter>.Instance.RemoveListener<float>(m_EventTag, OnCdTimeCheck);
    }

}
