/*
 * Moves the scene camera each frame. DataUpdate moves the parent "Camera" object so it follows the
 * player on x and z, and ShakeLogic, called at the end of DataUpdate, jitters the child camera's
 * local position while a shake is active. Follow writes the parent's world position and shake
 * writes the child's local position, so the two offsets add up. SetUp must run before DataUpdate
 * because it caches the objects, the player and the half-screen threshold.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraManager : SingletonNoMono<CameraManager>
{
    public enum State
    {
        Wait,
        Shake,
    }

    /// <summary>
    /// Parent object that follow moves; the rendering camera is its first child.
    /// </summary>
    GameObject m_CameraObj;

    Camera m_SceneCamera;

    Player m_Player;

    /// <summary>
    /// 界面摄像机
    /// </summary>
    Camera cameraUI;


    /// <summary>
    /// 座标抖动幅度最小值
    /// </summary>
    float m_fMinX = -0.03f;

    /// <summary>
    /// 座标抖动幅度最大值
    /// </summary>
    float m_fMaxX = 0.03f;

    float m_fMinY = -0.03f;

    float m_fMaxY = 0.03f;

    /// <summary>
    /// Seconds per sweep between min and max. Progress grows by deltaTime / this value, so with
    /// 0.05 a sweep ends after 0.05 s, and a 0.15 s shake gives about three sweeps.
    /// </summary>
    float m_fShakeFrequencyTime = 0.05f;

    /// <summary>
    /// 震动时间
    /// </summary>
    float m_fShakeTime = 0.15f;

    /// <summary>
    /// Sweep progress from 0 to 1 for each axis. These and the direction flags are not reset
    /// between shakes, so a new shake continues from where the last one stopped.
    /// </summary>
    float m_fCurTimeX = 0f;

    float m_fCurTimeY = 0f;

    float m_fCurShakeTime = 0f;

    bool m_bDirX = true;

    bool m_bDirY = true;

    float m_FOV;
    
    /// <summary>
    /// 初始化摄像机的位置
    /// </summary>
    Vector3 m_InitialPos;

    /// <summary>
    /// 摄像机控制脚本
    /// </summary>
    CameraTest m_CameraTest;

    //玩家之前的世界坐标
    Vector3 m_OrgPos;

    //关卡两边的摄像机限制坐标
    float limitPoint;

    /// <summary>
    /// Screen x of the midline in pixels. SetUp stores Screen.width / 2 using integer division, so
    /// 1920 gives 960 and 1081 gives 540.
    /// </summary>
    float m_CameraOffLine;

    Vector3 m_vecRot;

    Vector3 m_vecPos;

    /// <summary>
    /// Set by AdjustCamera. While it is true, DataUpdate only slides the camera and skips both
    /// following and shaking.
    /// </summary>
    bool m_IsAdjust = false;

    /// <summary>
    /// False until one follow frame has been handled; that first follow frame discards its x and z
    /// movement.
    /// </summary>
    bool m_IsTouchOffLine = false;

    Vector3 m_TemporaryPos;

    State curState = State.Wait;

    /// <summary>
    /// 获取屏幕摄像机组件
    /// </summary>
    /// <returns>屏幕摄像机组件</returns>
    public Camera get_MainCamera()
    {
        return m_SceneCamera;
    }

    public Camera Get_CameraUI()
    {
        if (cameraUI == null)
        {
            cameraUI = GameObject.Find("UICamera").GetComponent<Camera>();
        }
        return cameraUI;
    }

    public void SetUp()
    {
        m_CameraObj = GameObject.Find("Camera");
        m_SceneCamera = m_CameraObj.transform.GetChild(0).GetComponent<Camera>();
        m_Player = RoleService.Instance.GetPlayer();
        m_OrgPos = m_Player.transform.position;

        // The start position, rotation and field of view all come from the CameraTest component on
        // the child camera, so that component must be present.
        m_CameraTest = m_SceneCamera.transform.GetComponent<CameraTest>();
        m_InitialPos = m_CameraTest.m_InitialPos;
        m_CameraObj.transform.position = m_CameraTest.m_InitialPos;
        m_SceneCamera.transform.localRotation = m_CameraTest.m_InitialRotate;
        m_SceneCamera.fieldOfView = m_CameraTest.m_FOV;

        m_CameraOffLine = Screen.width / 2;

        m_vecPos = m_SceneCamera.transform.position;
        m_vecRot = m_SceneCamera.transform.eulerAngles;
    }

    /// <summary>
    /// Only starts a correction, when the player's screen x is past the midline; the sliding
    /// happens in later DataUpdate calls.
    /// </summary>
    public void AdjustCamera()
    {
        Vector3 pos = Camera.main.WorldToScreenPoint(m_Player.transform.position);
        if (pos.x > m_CameraOffLine)
        {
            m_TemporaryPos = m_Player.transform.position;
            m_IsAdjust = true;
        }
    }

    public void DataUpdate(float deltaTime)
    {
        if (m_SceneCamera != null && m_Player != null)
        {
            Vector3 pos = Camera.main.WorldToScreenPoint(m_Player.transform.position);
            // Each correcting frame moves the parent 0.25 units along its own x axis. It stops
            // once the player's screen x is at or left of the midline, and the early return skips
            // ShakeLogic for that frame.
            if (m_IsAdjust)
            {
                m_CameraObj.transform.Translate(-0.25f, 0f, 0f);
                if (pos.x <= m_CameraOffLine)
                {
                    m_IsAdjust = false;
                }
                return;
            }

            // Without a level editor instance there is no limit point, so the frame ends here and
            // ShakeLogic does not run.
            if (LoadMonsterEditor.Instance == null)
            {
                return;
            }

            limitPoint = LoadMonsterEditor.Instance.GetLimitPoint();
            // Movement since the previous frame. Both branches below store m_OrgPos again, so
            // deltas never build up.
            Vector3 moveDelta = m_Player.transform.position - m_OrgPos;

            // Follow branch: the player is moving left or standing still on the right half, or
            // moving right or standing still on the left half. Otherwise only z follows.
            if (moveDelta.x <= 0 && pos.x > m_CameraOffLine || moveDelta.x >= 0 && pos.x < m_CameraOffLine)
            {
                // Left limit: with limitPoint -20, once the camera x is at or below -14.5,
                // leftward movement is dropped.
                if (m_CameraObj.transform.position.x <= limitPoint + 5.5f && moveDelta.x <= 0)
                {
                    moveDelta.x = 0;
                }
                if (pos.x >= m_CameraOffLine)
                {
                    if (m_CameraObj.transform.position.x <= limitPoint + 5.5f)
                    {
                        moveDelta.x = 0;
                    }
                }
                // Past its initial x, the camera no longer moves right.
                if (m_CameraObj.transform.position.x > m_InitialPos.x && moveDelta.x > 0)
                {
                    moveDelta.x = 0;
                }

                // Once z reaches 12, movement toward smaller z is dropped; once it reaches 15,
                // movement toward larger z is dropped.
                if (m_CameraObj.transform.position.z <= 12f && moveDelta.z < 0)
                {
                    moveDelta.z = 0;
                }
                else if (m_CameraObj.transform.position.z >= 15f && moveDelta.z > 0)
                {
                    moveDelta.z = 0;
                }

                moveDelta.y = 0;

                // The first follow frame after the other branch discards its x and z movement;
                // only later frames move the camera.
                if (!m_IsTouchOffLine)
                {
                    moveDelta.x = 0;
                    moveDelta.z = 0;
                    m_IsTouchOffLine = true;
                }
                m_CameraObj.transform.position = m_CameraObj.transform.position + new Vector3(moveDelta.x, moveDelta.y, moveDelta.z);
                m_OrgPos = m_Player.transform.position;
            }
            else
            {
                if (m_CameraObj.transform.position.z <= 12f && moveDelta.z < 0)
                {
                    moveDelta.z = 0;
                }
                else if (m_CameraObj.transform.position.z >= 15f && moveDelta.z > 0)
                {
                    moveDelta.z = 0;
                }

                m_CameraObj.transform.position = m_CameraObj.transform.position + new Vector3(0, 0, moveDelta.z);
                m_OrgPos = m_Player.transform.position;
                // Clearing the flag makes the next follow frame discard its movement again.
                m_IsTouchOffLine = false;
                
            }
        }
        ShakeLogic();
    }

    public void UnInstall()
    {
        
    }

    /// <summary>
    /// The shake uses Time.deltaTime, not the deltaTime passed to DataUpdate.
    /// </summary>
    void ShakeLogic()
    {
        if (m_SceneCamera == null)
        {
            return;
        }

        switch (curState)
        {
            case State.Wait:
                break;
            case State.Shake:
                //计算坐标数值
                m_fCurTimeX += Time.deltaTime * (1f / m_fShakeFrequencyTime);
                float xValue = 0;
                // When progress reaches 1, it restarts at 0 and the sweep direction flips.
                if (m_fCurTimeX >= 1)
                {
                    m_fCurTimeX = 0;
                    if (m_bDirX)
                    {
                        m_bDirX = false;
                    }
                    else
                    {
                        m_bDirX = true;
                    }
                }

                // When the flag is true, x sweeps from max to min; when false, from min to max. At
                // progress 0.5 with ±0.03, either direction gives 0.
                if (m_bDirX)
                {
                    xValue = Mathf.Lerp(m_fMaxX, m_fMinX, m_fCurTimeX);
                }
                else
                {
                    xValue = Mathf.Lerp(m_fMinX, m_fMaxX, m_fCurTimeX);
                }

                m_fCurTimeY += Time.deltaTime * (1f / m_fShakeFrequencyTime);
                float yValue = 0;
                if (m_fCurTimeY >= 1)
                {
                    m_fCurTimeY = 0;
                    if (m_bDirY)
                    {
                        m_bDirY = false;
                    }
                    else
                    {
                        m_bDirY = true;
                    }
                }
                // For the same flag value, y sweeps the opposite way to x.
                if (m_bDirY)
                {
                    yValue = Mathf.Lerp(m_fMinY, m_fMaxY, m_fCurTimeY);
                }
                else
                {
                    yValue = Mathf.Lerp(m_fMaxY, m_fMinY, m_fCurTimeY);
                }

                m_SceneCamera.transform.localPosition = new Vector3(xValue, yValue, 0);


                // Once elapsed time reaches m_fShakeTime, the state returns to Wait and offsets
                // stop updating.
                m_fCurShakeTime += Time.deltaTime;
                if (m_fCurShakeTime >= m_fShakeTime)
                {
                    m_fCurShakeTime = 0;
                    SetShakeState(State.Wait);//等待状态
                }

                break;
        }
    }

    /// <summary>
    /// 设置震动状态
    /// </summary>
    /// <param name="_state"></param>
    private void SetShakeState(State _state)
    {
        // Resetting the elapsed time means that calling this during a shake restarts the full
        // duration.
        curState = _state;
        m_fCurShakeTime = 0;
    }

    /// <summary>
    /// Reads six values in order: min x, max x, min y, max y, sweep time and duration. The list
    /// needs at least six entries; an empty list changes nothing.
    /// </summary>
    public void SetShakeParam(List<float> _lstParam)
    {
        if (_lstParam.Count > 0)
        {
            m_fMinX = _lstParam[0];
            m_fMaxX = _lstParam[1];
            m_fMinY = _lstParam[2];
            m_fMaxY = _lstParam[3];

            m_fShakeFrequencyTime = _lstParam[4];
            m_fShakeTime = _lstParam[5];

            SetShakeState(State.Shake);
        }
    }
}
