/*
 * Holds the count and type of one drop, together with its DropRewardMove object.
 */
using cn.sharesdk.unity3d;
using LitJson;

public class DropData
{
    public int pCount
    {
        get;
        set;
    }
    public int pType
    {
        get;
        set;
    }
    public DropRewardMove pDropRewadMove
    {
        get;
        set;
    }
}
