/*
 * A floating health bar for a scene object. While shown, Update converts the target's position to
 * a screen point with the scene camera and back to a world point with the UI camera, then places
 * the bar 0.37 above it. The bar hides itself three seconds after ActiveHpParent(true).
 */
using UnityEngine;

public class UIRoleHp : MonoBehaviour {

    #region 成员变量

    public GameObject hpParent;
    public HpImage hpImage;

    private float m_fShowTime = 0;

    #endregion

    #region 外部接口

    /// <summary>
    /// Must be set before the bar is shown, since Update reads its transform each frame.
    /// </summary>
    public GameObject targetObj { get; set; }

    #endregion

    #region 系统函数

    // Use this for initialization
    void Start () {
      
	}
	
	// Update is called once per frame
	void Update () {

        if (hpParent.activeSelf)
        {
            Camera sceneCamera = SingletonNoMono<CameraManager>.Instance.get_MainCamera();
            Camera uiCamera = SingletonNoMono<CameraManager>.Instance.Get_CameraUI();

            Vector3 screenPos = sceneCamera.WorldToScreenPoint(targetObj.transform.position);
            Vector3 v = uiCamera.ScreenToWorldPoint(screenPos);
            screenPos.z = -10f;

            transform.position = v + new Vector3(0, 0.37f, 0) ;

            m_fShowTime -= Time.deltaTime;

            // The timer runs only while the bar is shown.
            if (m_fShowTime <= 0)
            {
                ActiveHpParent(false);
            }

        }

    }

    #endregion

    #region 接口
    public void ActiveHpParent(bool _active)
    {
        hpParent.SetActive(_active);

        // Showing resets the timer to three seconds; hiding leaves it unchanged.
        if (_active)
        {
            m_fShowTime = 3;
        }
    }

    public void SetHp(float _value)
    {
        hpImage.SetHp(_value);
    }

    #endregion
}
