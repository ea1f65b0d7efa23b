using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One coin or fruit flying to its counter on GamePanel. Init shows the icon at startLocalPos
/// under the panel and moves it to the counter over MOVE_TIME; then the icon is hidden and
/// "Drop_AnimEnd_Evt" is run with the count and type, so GamePanel writes the counter and takes
/// this mover back into its pool. A mover may be started again after it ended. GamePanel ticks
/// all movers each frame with UpdateAll.
/// </summary>
public class DropRewardMove
{
    private const float MOVE_TIME = 0.6f;

    private static List<DropRewardMove> s_lstMoving = new List<DropRewardMove>();

    private GameObject m_Icon;
    private int m_IconType;
    private int m_Count;
    private int m_Type;
    private Transform m_Target;
    private Vector3 m_StartPos;
    private float m_Time;

    /// <summary>
    /// type 0 is a coin (counter PanelPlayer/GoldNum), 1 a fruit (counter ItemPickUp/Num).
    /// </summary>
    public void Init(Transform parent, int count, int type, Vector3 startLocalPos)
    {
        m_Count = count;
        m_Type = type;
        m_Time = 0f;

        // A pooled mover may come back for the other type: it gets that type's icon.
        if (m_Icon != null && m_IconType != type)
        {
            Object.Destroy(m_Icon);
            m_Icon = null;
        }
        if (m_Icon == null)
        {
            m_IconType = type;
            m_Icon = ObjectUtil.CreateGameObject(type == PropTypeDef.PROP_COIN ? "Prefabs/UI/DropCoin" : "Prefabs/UI/DropFruit", parent);
            if (m_Icon == null)
            {
                m_Icon = new GameObject("DropReward");
                m_Icon.transform.SetParent(parent, false);
            }
        }
        m_Icon.transform.SetParent(parent, false);
        m_Icon.transform.localPosition = startLocalPos;
        m_Icon.SetActive(true);
        m_StartPos = m_Icon.transform.position;
        m_Target = parent.Find(type == PropTypeDef.PROP_COIN ? "PanelPlayer/GoldNum" : "ItemPickUp/Num");

        if (!s_lstMoving.Contains(this))
        {
            s_lstMoving.Add(this);
        }
    }

    public static void UpdateAll(float deltaTime)
    {
        DropRewardMove[] copy = s_lstMoving.ToArray();
        for (int i = 0; i < copy.Length; i++)
        {
            copy[i].Move(deltaTime);
        }
    }

    private void Move(float deltaTime)
    {
        // The panel was destroyed with the icon: drop the mover silently.
        if (m_Icon == null)
        {
            s_lstMoving.Remove(this);
            return;
        }

        m_Time += deltaTime;
        float t = Mathf.Clamp01(m_Time / MOVE_TIME);
        if (m_Target != null)
        {
            m_Icon.transform.position = Vector3.Lerp(m_StartPos, m_Target.position, t);
        }
        if (t < 1f)
        {
            return;
        }

        s_lstMoving.Remove(this);
        m_Icon.SetActive(false);

        DropData data = new DropData();
        data.pCount = m_Count;
        data.pType = m_Type;
        data.pDropRewadMove = this;
        SingletonNoMono<MessageCenter>.Instance.Run<DropData>(NameDef.Drop_AnimEnd_Evt, data);
    }
}
