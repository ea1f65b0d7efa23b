/*
 * Parses monster config records into a static dictionary keyed by id. Each record holds numeric
 * stats, a model id, type and skin codes, and '|'-separated lists of attack values, award ids and
 * skill ids. Init clears the dictionary first, so it can be rerun to reload. LevelEditorManager
 * uses SetKeyGetData to find a monster's model id.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class MonsterData
{
    static Dictionary<int, MonsterData> s_dicMonsterData = new Dictionary<int, MonsterData>();

    public int id
    {
        get;
        set;
    }

    /// <summary>
    /// 怪物模型
    /// </summary>
    public int model
    {
        get;
        set;
    }

    /// <summary>
    /// 名称
    /// </summary>
    public string name
    {
        get;
        set;
    }

    /// <summary>
    /// 怪物类型
    /// 0、普通怪
    /// 1、普通BOSS
    /// 2、关卡BOSS
    /// </summary>
    public int monsterType
    {
        get;
        set;
    }

    /// <summary>
    /// 速度
    /// </summary>
    public float runSpeed
    {
        get;
        set;
    }

    /// <summary>
    /// 生命值
    /// </summary>
    public float hp
    {
        get;
        set;
    }

    /// <summary>
    /// 攻击在表情上的占比
    /// 比如：float[] atk = new float[] { 1f, 1.5f, 2f, 2.5f }; 现在表情大小放大到150%了，这此攻击的伤害占比为：2.5/1.5=1.67，表示在的它基本攻击伤害是1.67倍
    /// </summary>
    public List<float> lstAtk
    {
        get;
        set;
    }
    /// <summary>
    /// 攻击思考时间
    /// </summary>
    public float atkTime { get; set; }

    /// <summary>
    /// 攻击距离
    /// </summary>
    public float atkDis
    {
        get;
        set;
    }

    /// <summary>
    /// 技能ID
    /// </summary>
    public List<int> lstSkillId
    {
        get;
        set;
    }

    /// <summary>
    /// 通关奖励
    /// </summary>
    public List<int> lstAwardId
    {
        get;
        set;
    }

    /// <summary>
    /// BOSS血条颜色
    /// 0、绿色
    /// 1、蓝色
    /// 2、黄色
    /// 3、紫色
    /// </summary>
    public byte bossHpColor
    {
        get;
        set;
    }
    /// <summary>
    /// 妖怪皮肤
    /// </summary>
    public byte skin { get; set; }

    public static void Init(string _path)
    {
        string[] arr_json = ConfigLoadJson.LoadJson(_path);
        // Clearing before loading means a reload replaces every entry instead of throwing on ids
        // already present; a duplicate id within one load still throws in Add.
        s_dicMonsterData.Clear();
        for (int i = 0; i < arr_json.Length; i++)
        {

            JsonData jd = JsonMapper.ToObject(arr_json[i]);
            var t_CreateModel = new MonsterData();
            t_CreateModel.id = int.Parse(jd["id"].ToString());
            t_CreateModel.name = jd["name"].ToString();

            t_CreateModel.runSpeed = float.Parse(jd["runSpeed"].ToString());
            t_CreateModel.hp = float.Parse(jd["hp"].ToString());
            t_CreateModel.atkDis = float.Parse(jd["atkDis"].ToString());
            t_CreateModel.atkTime = float.Parse(jd["atkTime"].ToString());
            t_CreateModel.model = int.Parse(jd["model"].ToString());
            t_CreateModel.monsterType = int.Parse(jd["monsterType"].ToString());
            // bossHpColor and skin are bytes, so values outside 0 to 255, or non-integers, throw
            // during parsing.
            t_CreateModel.bossHpColor = byte.Parse(jd["bossHpColor"].ToString());
            t_CreateModel.skin = byte.Parse(jd["skin"].ToString());

            // The attack list is read from the column "attack" and the skill list from
            // "skillList", names that differ from the property names.
            t_CreateModel.lstAtk = DataReader.SplitStringToFloatList(jd["attack"].ToString(), '|');
            t_CreateModel.lstAwardId = DataReader.SplitStringToIntList(jd["awardId"].ToString(), '|');
            t_CreateModel.lstSkillId = DataReader.SplitStringToIntList(jd["skillList"].ToString(), '|');
            s_dicMonsterData.Add(t_CreateModel.id, t_CreateModel);
        }
    }

    public static MonsterData SetKeyGetData(int _key)
    {
        // Indexes directly, so an unknown id throws KeyNotFoundException instead of returning null
        // as the other config classes do.
        return s_dicMonsterData[_key];
    }

}
