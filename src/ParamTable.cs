using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 参数表
/// </summary>
public class ParamTable
{
    /// <summary>
    /// Values are boxed as object, so a key holds whatever type was last set, regardless of which
    /// getter reads it.
    /// </summary>
    private System.Collections.Hashtable mHashTable;

    public ParamTable()
    {
        mHashTable = new System.Collections.Hashtable();
    }

    /// <summary>
    /// 是否包含该键
    /// </summary>
    public bool ContainsKey(string key)
    {
        return mHashTable.ContainsKey(key);
    }

    #region byte

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetByte(string key, byte val)
    {
        // Every setter overwrites an existing key and returns false; true means the key was new.
        // The value is stored either way.
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public byte GetByte(string key)
    {
        return GetByte(key, 0);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public byte GetByte(string key, byte defaultVal)
    {
        // A missing key or a failed conversion returns defaultVal.
        try
        {
            // A stored value outside 0..255, for example an int 300, throws OverflowException and
            // falls back to defaultVal with an error log.
            return ContainsKey(key) ? System.Convert.ToByte(mHashTable[key]) : defaultVal;
        }
        catch (System.Exception ex)
        {
            Logger.ErrorByObject("key=" + key + " msg=" + ex.Message, this);
            return defaultVal;
        }
    }

    #endregion

    #region bool

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetBool(string key, bool val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public bool GetBool(string key)
    {
        return GetBool(key, false);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public bool GetBool(string key, bool defaultVal)
    {
        try
        {
            // A stored string is parsed, so "True" works but "yes" throws and returns defaultVal.
            return ContainsKey(key) ? System.Convert.ToBoolean(mHashTable[key]) : defaultVal;
        }
        catch (System.Exception ex)
        {
            Logger.ErrorByObject("key=" + key + " msg=" + ex.Message, this);
            return defaultVal;
        }
    }

    #endregion

    #region int16

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetInt16(string key, short val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public short GetInt16(string key)
    {
        return GetInt16(key, 0);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public short GetInt16(string key, short defaultVal)
    {
        try
        {
            // Cross-type reads convert: an int 70000 stored under this key overflows Int16 and
            // returns defaultVal.
            return ContainsKey(key) ? System.Convert.ToInt16(mHashTable[key]) : defaultVal;
        }
        catch (System.Exception ex)
        {
            Logger.ErrorByObject("key=" + key + " msg=" + ex.Message, this);
            return defaultVal;
        }
    }

    #endregion

    #region uint16

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetUInt16(string key, ushort val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public ushort GetUInt16(string key)
    {
        return GetUInt16(key, 0);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public ushort GetUInt16(string key, ushort defaultVal)
    {
        try
        {
            // Negative stored numbers overflow UInt16 and fall back to defaultVal.
            return ContainsKey(key) ? System.Convert.ToUInt16(mHashTable[key]) : defaultVal;
        }
        catch (System.Exception ex)
        {
            Logger.ErrorByObject("key=" + key + " msg=" + ex.Message, this);
            return defaultVal;
        }
    }

    #endregion

    #region int32

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetInt32(string key, int val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public int GetInt32(string key)
    {
        return GetInt32(key, 0);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public int GetInt32(string key, int defaultVal)
    {
        try
        {
            // A stored float is rounded to the nearest integer, with halves going to even: 2.5
            // reads as 2, 3.5 as 4.
            return ContainsKey(key) ? System.Convert.ToInt32(mHashTable[key]) : defaultVal;
        }
        catch (System.Exception ex)
        {
            Logger.ErrorByObject("key=" + key + " msg=" + ex.Message, this);
            return defaultVal;
        }
    }

    #endregion

    #region uint32

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetUInt32(string key, uint val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public uint GetUInt32(string key)
    {
        return GetUInt32(key, 0);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public uint GetUInt32(string key, uint defaultVal)
    {
        try
        {
            // Negative values throw and return defaultVal.
            return ContainsKey(key) ? System.Convert.ToUInt32(mHashTable[key]) : defaultVal;
        }
        catch (System.Exception ex)
        {
            Logger.ErrorByObject("key=" + key + " msg=" + ex.Message, this);
            return defaultVal;
        }
    }

    #endregion

    #region int64

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetInt64(string key, Int64 val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public Int64 GetInt64(string key)
    {
        return GetInt64(key, 0L);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public Int64 GetInt64(string key, Int64 defaultVal)
    {
        try
        {
            // A stored string such as "12" is parsed; non-numeric text falls back to defaultVal.
            return ContainsKey(key) ? System.Convert.ToInt64(mHashTable[key]) : defaultVal;
        }
        catch (System.Exception ex)
        {
            Logger.ErrorByObject("key=" + key + " msg=" + ex.Message, this);
            return defaultVal;
        }
    }

    #endregion

    #region uint64

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetUInt64(string key, UInt64 val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public UInt64 GetUInt64(string key)
    {
        return GetUInt64(key, 0UL);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public UInt64 GetUInt64(string key, UInt64 defaultVal)
    {
        try
        {
            // Negative or non-numeric stored values fall back to defaultVal.
            return ContainsKey(key) ? System.Convert.ToUInt64(mHashTable[key]) : defaultVal;
        }
        catch (System.Exception ex)
        {
            Logger.ErrorByObject("key=" + key + " msg=" + ex.Message, this);
            return defaultVal;
        }
    }

    #endregion

    #region float

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetFloat(string key, float val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public float GetFloat(string key)
    {
        return GetFloat(key, 0);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public float GetFloat(string key, float defaultVal)
    {
        try
        {
            return ContainsKey(key) ? System.Convert.ToSingle(mHashTable[key]) : defaultVal;
        }
        catch (System.Exception ex)
        {
            Logger.ErrorByObject("key=" + key + " msg=" + ex.Message, this);
            return defaultVal;
        }
    }

    #endregion

    #region string

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetString(string key, string val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public string GetString(string key)
    {
        return GetString(key, string.Empty);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public string GetString(string key, string defaultVal)
    {
        try
        {
            // Other stored types are formatted as text.
            return ContainsKey(key) ? System.Convert.ToString(mHashTable[key]) : defaultVal;
        }
        catch (System.Exception ex)
        {
            Logger.ErrorByObject("key=" + key + " msg=" + ex.Message, this);
            return defaultVal;
        }
    }

    #endregion

    #region Vector2

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetVector2(string key, Vector2 val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public Vector2 GetVector2(string key)
    {
        return GetVector2(key, Vector2.zero);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public Vector2 GetVector2(string key, Vector2 defaultVal)
    {
        // Struct getters check presence first, so a missing key returns defaultVal. The unboxing
        // cast is not caught, so a key holding another type throws InvalidCastException.
        if (ContainsKey(key))
        {
            return (Vector2)mHashTable[key];
        }

        return defaultVal;
    }

    #endregion

    #region Vector3

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetVector3(string key, Vector3 val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public Vector3 GetVector3(string key)
    {
        return GetVector3(key, Vector3.zero);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public Vector3 GetVector3(string key, Vector3 defaultVal)
    {
        if (ContainsKey(key))
        {
            // Unboxing requires the exact stored type; a Vector2 under this key throws here.
            return (Vector3)mHashTable[key];
        }

        return defaultVal;
    }

    #endregion

    #region Vector4

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetVector4(string key, Vector4 val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public Vector4 GetVector4(string key)
    {
        return GetVector4(key, Vector4.zero);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public Vector4 GetVector4(string key, Vector4 defaultVal)
    {
        if (ContainsKey(key))
        {
            // Same rule: only a stored Vector4 unboxes here, with no conversion and no catch.
            return (Vector4)mHashTable[key];
        }

        return defaultVal;
    }

    #endregion

    #region Quaternion

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetQuaternion(string key, Quaternion val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public Quaternion GetQuaternion(string key)
    {
        return GetQuaternion(key, Quaternion.identity);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public Quaternion GetQuaternion(string key, Quaternion defaultVal)
    {
        if (ContainsKey(key))
        {
            // A missing key yields identity by default, not a zero quaternion.
            return (Quaternion)mHashTable[key];
        }

        return defaultVal;
    }

    #endregion

    #region Matrix4x4

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetMatrix4x4(string key, Matrix4x4 val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public Matrix4x4 GetMatrix4x4(string key)
    {
        return GetMatrix4x4(key, Matrix4x4.identity);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public Matrix4x4 GetMatrix4x4(string key, Matrix4x4 defaultVal)
    {
        if (ContainsKey(key))
        {
            // A missing key yields the identity matrix by default; any other stored type throws.
            return (Matrix4x4)mHashTable[key];
        }

        return defaultVal;
    }

    #endregion

    #region object

    /// <summary>
    /// 设置值（true => 设置成功 false => 值已存在 会覆盖之前的值）
    /// </summary>
    public bool SetObject(string key, object val)
    {
        if (ContainsKey(key))
        {
            mHashTable[key] = val;
            return false;
        }

        mHashTable.Add(key, val);
        return true;
    }

    /// <summary>
    /// 取得值 无参数默认值
    /// </summary>
    public object GetObject(string key)
    {
        return GetObject(key, null);
    }

    /// <summary>
    /// 取得值 有参数默认值
    /// </summary>
    public object GetObject(string key, object defaultVal)
    {
        try
        {
            return ContainsKey(key) ? mHashTable[key] : defaultVal;
        }
        catch (System.Exception ex)
        {
            Logger.ErrorByObject("key=" + key + " msg=" + ex.Message, this);
            return defaultVal;
        }
    }

    /// <summary>
    /// 按类型取得值
    /// </summary>
    public object GetObject<T>(string key) where T : class
    {
        // Returns null both for a missing key and for a value that is not a T.
        return mHashTable[key] as T;
    }

    #endregion
}
