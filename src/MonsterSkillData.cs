/*
 * Parses monster skill records into a static dictionary keyed by skill id; SetKeyGetData returns
 * null for unknown ids. Besides scalar fields, each record's atkRange column holds two
 * '|'-separated groups, split on '*' into the collider position and collider size lists. Init does
 * not clear the dictionary, so loading again throws on the first reused id.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class MonsterSkillData
{
    static Dictionary<int, MonsterSkillData> s_dicMonsterSkillData = new Dictionary<int, MonsterSkillData>();

    public int id
    {
        get;
        set;
    }

    /// <summary>
    /// 动画名称
    /// </summary>
    public string animName { get; set; }

    /// <summary>
    /// 技能类型
    /// 1、近战攻击
    /// 2、远战攻击
    /// 3、障碍
    /// 4、礼物
    /// </summary>
    public byte skillType { get; set; }
    /// <summary>
    /// 冷却时间
    /// </summary>
    public float storageTime { get; set; }
    /// <summary>
    /// 碰撞体类型 1box 2sphere
    /// </summary>
    public byte colliderType { get; set; }
    /// <summary>
    /// 碰撞体放置位置
    /// </summary>
    public List<float> m_lstColPos { get; set; }
    /// <summary>
    /// 碰撞体大小
    /// </summary>
    public List<float> m_lstColSize { get; set; }
    /// <summary>
    /// 攻击帧数
    /// </summary>
    public int atkFrame { get; set; }
    /// <summary>
    /// 打击类型 0固定被打 1击飞 2硬直(硬直db格式要一致，如测试db)
    /// </summary>
    public byte strikeType { get; set; }
    /// <summary>
    /// 技能效果Id
    /// </summary>
    public int effectId { get; set; }
    /// <summary>
    /// 被击中效果Id
    /// </summary>
    public int hitEffectId { get; set; }

    public static void Init(string _path)
    {
        string[] arr_json = ConfigLoadJson.LoadJson(_path);

        for (int i = 0; i < arr_json.Length; i++)
        {
            JsonData jd = JsonMapper.ToObject(arr_json[i]);
            var t_CreateModel = new MonsterSkillData();
            t_CreateModel.id = int.Parse(jd["id"].ToString());
            t_CreateModel.animName = jd["animName"].ToString();
            t_CreateModel.skillType = byte.Parse(jd["skillType"].ToString());
            t_CreateModel.colliderType = byte.Parse(jd["colliderType"].ToString());
            t_CreateModel.storageTime = float.Parse(jd["storageTime"].ToString());
            // Example: "0*1*0|1*2*1" gives the position from "0*1*0" and the size from "1*2*1".
            List<string> mLstAtkRange = DataReader.SplitStringToStringList(jd["atkRange"].ToString(), '|');
            // When atkRange yields no groups both lists stay null, so readers must check for null;
            // when it yields groups, a second one must exist or index 1 throws.
            if (mLstAtkRange.Count > 0)
            {
                t_CreateModel.m_lstColPos = DataReader.SplitStringToFloatList(mLstAtkRange[0], '*');
                t_CreateModel.m_lstColSize = DataReader.SplitStringToFloatList(mLstAtkRange[1], '*');
            }
            t_CreateModel.atkFrame = int.Parse(jd["atkFrame"].ToString());
            t_CreateModel.effectId = int.Parse(jd["effectId"].ToString());
            t_CreateModel.hitEffectId = int.Parse(jd["hitEffectId"].ToString());

            // Any parse failure before this point leaves the record unstored, since Add runs last.
            t_CreateModel.strikeType = byte.Parse(jd["strikeType"].ToString());
            s_dicMonsterSkillData.Add(t_CreateModel.id, t_CreateModel);
        }

    }

    public static MonsterSkillData SetKeyGetData(int _key)
    {
        if (s_dicMonsterSkillData.ContainsKey(_key))
        {
            return s_dicMonsterSkillData[_key];
        }
        return null;
    }
}
