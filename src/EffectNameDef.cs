/*
 * Effect identifiers. Four are declared as int and the rest as string, so each one can go only to
 * calls that take its own type.
 */
using UnityEngine;

public   class EffectNameDef
{
    public static readonly string MOVE_EFFECT = "700101";
    /// <summary>
    /// This is an int, unlike MOVE_EFFECT above; mixing the two forms needs a conversion such as
    /// ToString or int.Parse.
    /// </summary>
    public static readonly int FALL_EFFECT = 700201;
    public static readonly int WARNING_EFFECT = 700401;
    public static readonly int WARNING_EFFECT2 = 700301;
    public static readonly int BEHIT_EFFECT = 210135;
    public static readonly string ADD_ATK_EFFECT = "600301";
    public static readonly string Defense_FIVE_HARM_EFFECT = "600401";
    public static readonly string DROP_REWARD_DOUBLE_EFFECT = "600501";
    public static readonly string DROP_REWARD_PICKUP_EFFECT = "600701";
    public static readonly string PICK_REWARD_EFFECT = "600601";
    public static readonly string BARRIER_BOX_DEATH_EFFECT = "100231";
    public static readonly string BARRIER_TREASUREBOX_EFFECT = "100221";
    public static readonly string CHANGE_NORMAL_STYLE = "UI_5002";
    public static readonly string CHANGE_HARD_STYLE = "UI_5001";
    public static readonly string SIGN_EFFECT = "UI_5009";
    public static readonly string SHOP_EFFECT = "UI_5010";
    public static readonly string MONSTER_BIRTH_EFFECT = "600801";
    public static readonly string GUID_FINGER = "UI_5005";
    public static readonly string PASSSELECT_COMMON_EFFECT = "UI_5011";
    public static readonly string PASSSELECT_ELITE_EFFECT = "UI_5012";
}
