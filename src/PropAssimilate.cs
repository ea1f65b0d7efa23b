/*
 * A pickup that flies to the player. Each fixed step, it faces a point 0.5 above the player and
 * moves 0.13 forward. When Update finds it within that step distance, it destroys itself, plays a
 * sound and adds one to the level's coin count for coin props, or to the fruit count otherwise.
 * propData must be set before the first Update.
 */
using BaseLib;
using UnityEngine;

public class PropAssimilate : MonoBehaviour
{

    public PropData propData { get; set; }
    private float m_fSpeed = 0.13f ;
    void Start()
    {
    }

    void Update()
    {
        // The threshold equals the step length, so once the prop is this close, the next step
        // would reach the target.
        if (Vector3.Distance(transform.position, SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position + new Vector3(0,0.5f,0)) <= m_fSpeed)
        {
            GameObject.Destroy(this.gameObject);
            AudioManager.Instance.PlayAudio(AudioNameDef.GET, false, true, AudioType.Sound);
            DynamicLevelData data = DataCenter.Instance.Get_LevelData();
            if (propData.type == PropTypeDef.PROP_COIN)
            {
                data.pGetCoins++;
            }
            else {
                data.pGetFruits++;
            }
            DataCenter.Instance.Set_LevelData(data);
        }
    }
    void FixedUpdate()
    {
        transform.LookAt(SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position + new Vector3(0, 0.5f, 0));
        transform.Translate(Vector3.forward * m_fSpeed);
    }
}
