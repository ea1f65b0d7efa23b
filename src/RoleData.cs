using System.Collections.Generic;
using LitJson;

/// <summary>
/// Static config for one hero at one level, keyed by id = roleId*100 + level (e.g. 110101 is hero
/// 1101 at level 1, the same packing as PlayerData.pRoleLv).
/// </summary>
public class RoleData
{
    private static Dictionary<int, RoleData> s_dicRoleData = new Dictionary<int, RoleData>();

    public int id
    {
        get;
        set;
    }
    public int hp
    {
        get;
        set;
    }
    public int attack
    {
        get;
        set;
    }
    /// <summary>
    /// 暴击率, in percent
    /// </summary>
    public int critRate
    {
        get;
        set;
    }
    /// <summary>
    /// Currency of the upgrade that reaches this level: 1 diamond, 2 gold.
    /// </summary>
    public int item
    {
        get;
        set;
    }
    /// <summary>
    /// Price of the upgrade that reaches this level.
    /// </summary>
    public int num
    {
        get;
        set;
    }

    /// <summary>
    /// Each '@'-separated chunk is one JSON object with the keys id, hp, attack, critRate, item
    /// and num. The first row of an id wins.
    /// </summary>
    public static void Init(string _path)
    {
        string[] strData = ConfigLoadJson.LoadJson(_path);
        for (int i = 0; i < strData.Length; i++)
        {
            if (strData[i].Trim().Length == 0)
            {
                continue;
            }
            JsonData jd = JsonMapper.ToObject(strData[i]);

            RoleData data = new RoleData();
            data.id = int.Parse(jd["id"].ToString());
            data.hp = int.Parse(jd["hp"].ToString());
            data.attack = int.Parse(jd["attack"].ToString());
            data.critRate = int.Parse(jd["critRate"].ToString());
            data.item = int.Parse(jd["item"].ToString());
            data.num = int.Parse(jd["num"].ToString());

            if (!s_dicRoleData.ContainsKey(data.id))
            {
                s_dicRoleData.Add(data.id, data);
            }
        }
    }

    /// <summary>
    /// Returns the live shared dictionary.
    /// </summary>
    public static Dictionary<int, RoleData> GetRoleDataDic()
    {
        return s_dicRoleData;
    }
}
