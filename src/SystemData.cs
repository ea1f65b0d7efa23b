/*
 * Holds the music and sound switches, both true by default, through LocalDataBase.
 */
using cn.sharesdk.unity3d;
using LitJson;

/// <summary>
/// 系统的设置
/// </summary>
public class SystemData : LocalDataBase<SystemData>
{
    public bool sysMusic = true;
    public bool sysSound = true;
}
