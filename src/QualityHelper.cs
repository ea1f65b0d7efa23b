/*
 * Holds one shared QualityHelper, created on first access, that reports a current quality level
 * through pCurrentQuality.
 */
using UnityEngine;

/// <summary>
/// 画面质量控制助手类
/// </summary>
public class QualityHelper
{
    private const float DETECT_TIME = 15;
    private const float MIN_SECONDS = 60;

    private bool mStartCheck;
    private int mCurrentQuality;
    private float mTimePass;
    private int mFrameCount;

    private static object mLock = new object();

    private static QualityHelper mInstance = null;
    public static QualityHelper Instance
    {
        get
        {
            // The lock makes the null check and the creation one step, so concurrent first reads
            // cannot build two instances.
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new QualityHelper();
                }

                return mInstance;
            }
        }
    }

    public int pCurrentQuality
    {
        get
        {
            return mCurrentQuality;
        }
    }
}
