/*
 * Advances elapsed time by the deltaTime passed to each Update call, firing an optional interval
 * callback whenever mIntervalTime has accumulated and a finish callback once mTotalTime is
 * reached, both with the stored ParamTable. A new timer is already playing. mTimePass and
 * mTimeKeep are static, so all instances share them: any constructor, Reset or Destroy zeroes
 * mTimePass, and every running timer's Update adds to it.
 */
using UnityEngine;

public class Timer
{
    /// <summary>
    /// 总时间
    /// </summary>
    protected float mTotalTime;

    /// <summary>
    /// 流逝的时间
    /// </summary>
    public static float mTimePass;
    /// <summary>
    /// Whole seconds left, truncating each side first: total 10 and elapsed 3.7 give 10 - 3 = 7.
    /// </summary>
    public static int  mTimeKeep;
    /// <summary>
    /// 间隔时间
    /// </summary>
    protected float mIntervalTime;

    /// <summary>
    /// 流逝的时间
    /// </summary>
    protected float mIntervalTimePass;

    /// <summary>
    /// 间隔回调方法
    /// </summary>
    protected OnTimeIntervalCallBack mIntervalCallBack;

    /// <summary>
    /// 回调方法
    /// </summary>
    protected OnTimeFinishCallBack mCallBack;

    /// <summary>
    /// 参数
    /// </summary>
    protected ParamTable mTable;

    /// <summary>
    /// 是否已完成
    /// </summary>
    protected bool mIsFinish;

    /// <summary>
    /// 是否运行中
    /// </summary>
    protected bool mIsPlaying;

    /// <summary>
    /// Leaves mTotalTime at 0, so without SetTotalTime the first Update finishes the timer.
    /// </summary>
    public Timer()
    {
        mIsFinish = false;
        mTimePass = 0;
        mIsPlaying = true;
    }

    public Timer(float totalTime)
    {
        mIsFinish = false;
        mTimePass = 0;
        mTotalTime = totalTime;
        mIsPlaying = true;
    }

    /// <summary>
    /// 是否结束
    /// </summary>
    public bool pIsFinish
    {
        get
        {
            return mIsFinish;
        }
    }

    public bool pIsPlaying
    {
        get
        {
            return mIsPlaying;
        }
    }

    /// <summary>
    /// 创建计时器
    /// </summary>
    public static Timer CreateTimer(float totalTime, OnTimeFinishCallBack callBack = null, ParamTable table = null)
    {
        Timer timer = new Timer(totalTime);
        timer.SetCallback(callBack);
        timer.SetCallbackParam(table);

        return timer;
    }

    /// <summary>
    /// 设置总共的时间
    /// </summary>
    public void SetTotalTime(float totalTime)
    {
        mTotalTime = totalTime;
    }

    /// <summary>
    /// 设置间隔时间回调方法
    /// </summary>
    public void SetIntervalCallback(float intervalTime, OnTimeIntervalCallBack callBack)
    {
        mIntervalTime = intervalTime;
        mIntervalCallBack = callBack;
    }

    /// <summary>
    /// 设置回调方法
    /// </summary>
    public void SetCallback(OnTimeFinishCallBack callBack)
    {
        mCallBack = callBack;
    }

    /// <summary>
    /// 设置回调方法的参数
    /// </summary>
    public void SetCallbackParam(ParamTable table)
    {
        mTable = table;
    }

    /// <summary>
    /// 开始
    /// </summary>
    public void Start()
    {
        // Reset clears the finish flag, so a stopped or finished timer runs again from zero.
        Reset();
        mIsPlaying = true;
    }

    /// <summary>
    /// 结束
    /// </summary>
    public void Stop()
    {
        mIsFinish = true;
        mIsPlaying = false;
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause()
    {
        mIsPlaying = false;
    }

    /// <summary>
    /// 恢复
    /// </summary>
    public void Resume()
    {
        mIsPlaying = true;
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void Update(float deltaTime)
    {
        if (mIsPlaying && !mIsFinish)
        {
            mTimePass += deltaTime;
            mIntervalTimePass += deltaTime;

            mTimeKeep = (int)mTotalTime - (int)mTimePass; 

            // 调用间隔回调
            if (mIntervalTimePass >= mIntervalTime)
            {
                // Resets to zero instead of subtracting the interval, so leftover time is dropped:
                // an interval of 1 with steps of 0.3 fires at 1.2, then counts from 0 again.
                mIntervalTimePass = 0;

                // With mIntervalTime at 0, this check passes on every Update.
                if (mIntervalCallBack != null)
                {
                    mIntervalCallBack(mTable);
                }
            }

            // 调用最终回调
            if (mTimePass >= mTotalTime)
            {
                // Set before the callback, so the finish callback runs once and later Updates do
                // nothing until Start or Reset; on this frame the interval check above has already
                // run.
                mIsFinish = true;

                if (mCallBack != null)
                {
                    mCallBack(mTable);
                }
            }
        }
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        mTimePass = 0;
        mIntervalTimePass = 0;
        mIsFinish = false;
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        // Drops both callbacks and the table but leaves mIsPlaying as it is; a later Start runs
        // the timer with no callbacks.
        mCallBack = null;
        mTable = null;
        mTimePass = 0;
        mIntervalTimePass = 0;
        mIsFinish = true;
    }
}
