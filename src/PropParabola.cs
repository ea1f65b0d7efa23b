/*
 * A drop thrown in an arc by a CharacterController. SetData sets the horizontal speed, initial
 * upward speed and duration and starts the Up state. FixedUpdate eases the vertical speed to zero,
 * then builds it back up downward in Down, then snaps the prop to y 0 on the Character layer in
 * ToGround. In ToGround, Update swaps the prop for a pickup effect carrying a PropAssimilate once
 * the player is within 1.2; otherwise DelayedDestory removes it after 40 seconds. Both paths
 * remove it from loadMonsterEditor's prop list, which must be assigned.
 */
using BaseLib;
using UnityEngine;
using System.Collections;

public class PropParabola : MonoBehaviour
{
    private enum State {
        Up, //上升阶段
        Down, //下落阶段
        Wait, //等待阶段
        ToGround, //抵达地面
    }
    
    public float m_fMoveSpeed = 0.15f;
    public float m_fTime = 1;
    private float m_fSpeedY = 0.2f;
    /// <summary>
    /// Until SetData runs, the prop stays in Wait and FixedUpdate does not move it.
    /// </summary>
    private State m_curState = State.Wait;
    public float m_fAngle;
    private float m_fCurMoveSpeed;
    private float m_fCurSpeedY;
    private float m_fCurTime;


    private PropData propData;

    public LoadMonsterEditor loadMonsterEditor { get; set; }

    private CharacterController characterController;
    void Start() {
        m_fCurSpeedY = m_fSpeedY ;
        StartCoroutine(DelayedDestory());
        characterController = GetComponent<CharacterController>();

    }

    public void SetData(float _angle, float _moveSpeed = 0.01f, float _speedY = 0.15f, float _time = 1) {
        m_fAngle = _angle;
        m_fMoveSpeed = _moveSpeed;
        m_curState = State.Up;
        m_fSpeedY = _speedY;
        m_fCurSpeedY = m_fSpeedY;
        m_fTime = _time;
        
    }
	
	
	void Update () {
        if (SingletonNoMono<RoleService>.Instance.GetPlayer() == null)
        {
            return;
        }
        if (m_curState == State.ToGround)
        {
            if (Vector3.Distance(transform.position, SingletonNoMono<RoleService>.Instance.GetPlayer().transform.position) < 1.2f)
            {
                GameObject obj = SingletonNoMono<ResourceManager>.Instance.CreateGameObject("Prefabs/Effects/" + EffectNameDef.DROP_REWARD_PICKUP_EFFECT);
                // The tween is disabled so that only PropAssimilate moves the effect.
                obj.GetComponent<UGUI.UITweenPosition>().enabled = false;
                obj.transform.position = transform.position;
                obj.transform.localScale = Vector3.one;
                obj.AddComponent<PropAssimilate>().propData = propData;
                loadMonsterEditor.GetLstProp().Remove(this.gameObject);
                GameObject.Destroy(this.gameObject);
            }
        } 
    }

    void FixedUpdate() {       
        switch (m_curState) {
            case State.Up:
                // With m_fTime 1, m_fCurTime grows by 2 per second, so the ascent lasts about 0.5
                // s; Lerp clamps at t = 1 to give 0, which switches the state to Down.
                m_fCurTime += Time.deltaTime * 1 / m_fTime * 2;
                m_fCurSpeedY = Mathf.Lerp(m_fSpeedY, 0, m_fCurTime);
                // Horizontal motion runs along the prop's facing at m_fMoveSpeed per step.
                characterController.Move(Vector3.up * m_fCurSpeedY + transform.rotation * new Vector3(0, 0, m_fMoveSpeed));

                if (m_fCurSpeedY <= 0) {
                    m_fCurTime = 0;
                    m_curState = State.Down;
                }

                break;
            case State.Down:
                // The descent rate is 2.5 per m_fTime, about 0.4 s at m_fTime 1, and lasts until
                // the speed is back at m_fSpeedY.
                m_fCurTime += Time.deltaTime * 1 / m_fTime * 2.5f;
                m_fCurSpeedY = Mathf.Lerp(0, m_fSpeedY, m_fCurTime);
                characterController.Move(Vector3.up * -m_fCurSpeedY + transform.rotation * new Vector3(0, 0, m_fMoveSpeed));

                if (m_fCurSpeedY >= m_fSpeedY) {
                    m_fCurTime = 0;
                    m_curState = State.ToGround;
                    Vector3 pos = transform.position;
                    // The prop is snapped to y 0 because the last controller step can leave it at
                    // any height.
                    transform.position = new Vector3(pos.x, 0, pos.z);
                    transform.gameObject.layer = LayerMask.NameToLayer("Character");
                }

                break;
            case State.Wait:
                break;
            case State.ToGround:
                break;
        }
    }

    public IEnumerator DelayedDestory() {
        // The timer starts in Start whatever the state; if the prop is picked up first, destroying
        // the object stops this coroutine with it.
        yield return new WaitForSeconds(40);
        loadMonsterEditor.GetLstProp().Remove(this.gameObject);
        GameObject.Destroy(this.gameObject);
    }

    public void SetPropData(PropData _propData) {
        this.propData = _propData;
    }
}
