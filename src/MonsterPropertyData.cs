/*
 * Plain field holder for one monster: ids, level, type, walk speed, and hp starting at 100.
 */
using cn.sharesdk.unity3d;
using LitJson;

/// <summary>
///  怪物的动态属性数据
/// </summary>
public class MonsterPropertyData
{
    public int id;
    public int objId;    
    public int srcId;
    public int level;
    public int type;

    public float walkSpeed;
    public float hp = 100;
}
