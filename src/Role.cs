using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色
/// </summary>

public class Role : MonoBehaviour, IRole
{
    /// <summary>
    /// 角色 ID
    /// </summary>
    public int pId;

    /// <summary>
    /// 标记角色是否已经初始化
    /// 解决 先mono(new GameObject().AddComponent(),再playmaker.Invoke[Awake(),FsmState:Enter])
    /// </summary>
    private bool mInit;

    /// <summary>
    /// 是否暂停
    /// </summary>
    private bool mPause;
    /// <summary>
    /// 状态枚举值组合, 使用时可以单一枚举, 也可以多枚举相加
    /// </summary>
    private uint mState;
    /// <summary>
    /// 行为枚举值
    /// </summary>
    private int mBehaviour;

    /// <summary>
    /// 逻辑处理组
    /// </summary>
    private List<IRoleLogic> logicList = new List<IRoleLogic>();
    /// <summary>
    /// 角色的控制器
    /// </summary>
    protected IRoleController controller;
    /// <summary>
    /// 角色所在场景的可移动地面高度, 目前只考虑单一地面, 可动态添加, 目前取值 0.0f - 1.5f
    /// </summary>
    public float m_fGround = 0.0f;

    /// <summary>
    /// 状态枚举值
    /// </summary>
    public uint state
    {
        get
        {
            return mState;
        }
        set
        {
            mState = value;
        }
    }
    /// <summary>
    /// 行为枚举值
    /// </summary>
    public int behaviour
    {
        get
        {
            return mBehaviour;
        }
        set
        {
            mBehaviour = value;
        }
    }

    /// <summary>
    /// 初始化角色
    /// </summary>
    protected virtual void Awake()
    {
        // 开始初始化
        if (!mInit)
        {
            // 初始化角色
            OnInit();
            // 初始化角色的控制器
            if (this.controller != null)
            {
                // Runs after OnInit because subclasses create the controller there.
                this.controller.Init();
            }
            // 完成了初始化
            mInit = true;
        }
    }


    #region IRole

    /// <summary>
    /// 数据更新
    /// </summary>
    /// <returns></returns>
    public virtual bool DataUpdate(float deltaTime)
    {
        // 如果暂停了
        if (mPause)
        {
            // A paused role skips controller and logic updates.
            return false;
        }

        // 更新角色的控制器
        if (this.controller != null)
        {
            this.controller.Update(deltaTime);
        }

        // 如果有逻辑, 更新逻辑
        for (int i = logicList.Count, j = 0; j < i; j++)
        {
            logicList[j].DataUpdate(deltaTime);
        }

        return true;
    }

    protected virtual void OnDestroy()
    {
        // 如果有逻辑, 方便销毁逻辑
        while (logicList != null && logicList.Count > 0)
        {
            // RemoveLogic calls Exit on each logic before dropping it.
            this.RemoveLogic(logicList[0]);
        }
    }
    #endregion

    /// <summary>
    /// 初始化角色,由子类实现
    /// </summary>
    protected virtual void OnInit()
    {

    }

    /// <summary>
    /// 添加逻辑
    /// </summary>
    /// <param name="logic">逻辑</param>
    public void AddLogic(IRoleLogic logic)
    {
        // 没有该逻辑, 可以添加
        if (logicList.IndexOf(logic) == -1)
        {
            // Init runs once per add and a logic already present is ignored; list order is add
            // order, which GetLogic indices depend on.
            logic.Init();
            logicList.Add(logic);
        }
    }



    /// <summary>
    /// 获取某个逻辑
    /// </summary>
    /// <param name="index">逻辑索引</param>
    public IRoleLogic GetLogic(int index)
    {
        IRoleLogic logic = null;

        // An out-of-range index gives null; a negative one still throws.
        if (logicList.Count > index)
        {
            logic = logicList[index];
        }

        return logic;
    }

    /// <summary>
    /// 移除逻辑
    /// </summary>
    /// <param name="logic">逻辑</param>
    public void RemoveLogic(IRoleLogic logic)
    {
        if (logicList.IndexOf(logic) != -1)
        {
            logic.Exit();
            logicList.Remove(logic);
        }
    }
    //---------------------------------------------- 状态 ----------------------------------------------//
    /// <summary>
    /// 检查状态是否存在
    /// </summary>
    /// <param name="stateType">检查的状态类型</param>
    /// <returns>是否存在</returns>
    public bool GetState(uint stateType)
    {
        return (state & stateType) != 0;
    }
    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="stateType">设置的状态类型</param>
    /// <param name="value">是否添加</param>
    public void SetState(uint stateType, bool value)
    {
        if (GetState(stateType) == value)
            return;
        // After the check above, XOR sets or clears the flag; e.g. state 0b0101 with
        // SetState(0b0100, false) gives 0b0001.
        state ^= stateType;
    }

    //-------------------------------------------- 行为 --------------------------------------------------------------//
    #region 在子类中重写这些方法达到修改角色行为目的

    /// <summary>
    /// 闲置
    /// </summary>
    /// <returns></returns>
    public virtual bool Idle()
    {
        // Base behaviours only ask the controller whether the behaviour is allowed.
        return controller.CheckBehaviourRestrict(BehaviourType.IDLE);
    }

    /// <summary>
    /// 移动
    /// </summary>
    /// <returns></returns>
    public virtual bool Move()
    {
        return controller.CheckBehaviourRestrict(BehaviourType.MOVING);
    }

    /// <summary>
    /// 攻击
    /// </summary>
    /// <returns></returns>
    public virtual bool Attack()
    {
        return controller.CheckBehaviourRestrict(BehaviourType.ATTACK);
    }

    /// <summary>
    /// 使用技能
    /// </summary>
    /// <param name="id">技能 id</param>
    /// <returns></returns>
    public virtual bool UseSkill(int id)
    {
        return controller.CheckBehaviourRestrict(BehaviourType.SKILL);
    }

    /// <summary>
    /// 打
    /// </summary>
    /// <param name="hp">可攻击的本值</param>
    /// <param name="strikeType">攻击类型(从上往下打,从左往右打,原地打)</param>
    /// <param name="isNormalAtk">是否是普通攻击(普通攻击可以被格挡,特殊攻击不受任何格挡)</param>
    /// <returns></returns>
    public virtual bool Strike(int hp, int strikeType, int atkDir, bool isNormalAtk)
    {
        return controller.CheckBehaviourRestrict(BehaviourType.STRAKE);
    }
    #endregion
    /// <summary>
    /// 死亡
    /// </summary>
    /// <returns></returns>
    public virtual bool Dead()
    {
        return controller.CheckBehaviourRestrict(BehaviourType.DEATH);
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause()
    {
        mPause = true;
    }

    /// <summary>
    /// 继续
    /// </summary>
    public void Resume()
    {
        mPause = false;
    }
}
