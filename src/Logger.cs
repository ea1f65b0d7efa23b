/*
 * Static logging helpers that put a local timestamp in front of each message and, in the ByType
 * and ByObject variants, a type name, then pass the text to Unity's Debug.LogFormat,
 * LogWarningFormat or LogErrorFormat. Every method is gated by the private ShowLog flag, which
 * starts false, so with that value each call returns without writing anything.
 */
using UnityEngine;
using System;

/// <summary>
/// 日志打印工具类
/// </summary>
public class Logger
{
    /// <summary>
    /// 时间显示格式
    /// </summary>
    private const string TIME_FORMAT = "yyyy-MM-dd HH：mm：ss：ffff";

    /// <summary>
    /// 普通日志打印格式
    /// </summary>
    private const string LOG_FORMAT = "【{0}】Log: {1}";
    /// <summary>
    /// 按类型打印日志格式
    /// </summary>
    private const string LOG_BY_TYPE_FORMAT = "【{0}】Log by Type: {1} - {2}";
    /// <summary>
    /// 按对象打印日志格式
    /// </summary>
    private const string LOG_BY_OBJECT_FORMAT = "【{0}】Log by Object: {1} - {2}";

    /// <summary>
    /// 是否显示日志
    /// </summary>
    private static bool ShowLog = false;

    /// <summary>
    /// 普通日志打印
    /// </summary>
    public static void Log(string msg)
    {
        if (ShowLog)
        {
            // For Log("hello") this gives 【timestamp】Log: hello, with the timestamp in
            // TIME_FORMAT, ending in four fractional-second digits.
            Debug.LogFormat(LOG_FORMAT, DateTime.Now.ToString(TIME_FORMAT), msg);
        }
    }

    /// <summary>
    /// 按类型打印日志
    /// </summary>
    public static void LogByType<T>(string msg)
    {
        if (ShowLog)
        {
            // LogByType<Timer>("tick") writes Log by Type: Timer - tick after the timestamp.
            Debug.LogFormat(LOG_BY_TYPE_FORMAT, DateTime.Now.ToString(TIME_FORMAT), typeof(T), msg);
        }
    }

    /// <summary>
    /// 按对象打印日志
    /// </summary>
    public static void LogByObject(string msg, object obj)
    {
        if (ShowLog)
        {
            // Uses the runtime type of obj, so a subclass instance logs its own type name; a null
            // obj throws NullReferenceException here.
            Debug.LogFormat(LOG_BY_OBJECT_FORMAT, DateTime.Now.ToString(TIME_FORMAT), obj.GetType(), msg);
        }
    }

    /// <summary>
    /// 普通日志警告
    /// </summary>
    public static void Warning(string msg)
    {
        if (ShowLog)
        {
            // Reuses LOG_FORMAT, so warnings and errors differ from plain logs only in Debug
            // severity, not in text.
            Debug.LogWarningFormat(LOG_FORMAT, DateTime.Now.ToString(TIME_FORMAT), msg);
        }
    }

    /// <summary>
    /// 按类型日志警告
    /// </summary>
    public static void WarningByType<T>(string msg)
    {
        if (ShowLog)
        {
            Debug.LogWarningFormat(LOG_BY_TYPE_FORMAT, DateTime.Now.ToString(TIME_FORMAT), typeof(T), msg);
        }
    }
    /// <summary>
    /// 按对象日志警告
    /// </summary>
    public static void WarningByObject(string msg, object obj)
    {
        if (ShowLog)
        {
            Debug.LogWarningFormat(LOG_BY_OBJECT_FORMAT, DateTime.Now.ToString(TIME_FORMAT), obj.GetType(), msg);
        }
    }

    /// <summary>
    /// 普通日志错误
    /// </summary>
    public static void Error(string msg)
    {
        if (ShowLog)
        {
            Debug.LogErrorFormat(LOG_FORMAT, DateTime.Now.ToString(TIME_FORMAT), msg);
        }
    }

    /// <summary>
    /// 按类型日志错误
    /// </summary>
    public static void ErrorByType<T>(string msg)
    {
        if (ShowLog)
        {
            Debug.LogErrorFormat(LOG_BY_TYPE_FORMAT, DateTime.Now.ToString(TIME_FORMAT), typeof(T), msg);
        }
    }

    /// <summary>
    /// 按对象日志错误
    /// </summary>
    public static void ErrorByObject(string msg, object obj)
    {
        if (ShowLog)
        {
            Debug.LogErrorFormat(LOG_BY_OBJECT_FORMAT, DateTime.Now.ToString(TIME_FORMAT), obj.GetType(), msg);
        }
    }
}
