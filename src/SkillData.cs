/*
 * Loads skill definitions from an '@'-separated resource of JSON records into a static dictionary
 * keyed by skill id, which GetSkillDataDic returns. Init reads each field through ToString and
 * Parse, so a missing key or non-numeric value throws and stops the load. Init never fills name or
 * skillTmRadius.
 */
using cn.sharesdk.unity3d;
using System.Collections.Generic;
using LitJson;

public class SkillData
{
    private static Dictionary<int, SkillData> s_dicSkillData = new Dictionary<int, SkillData>();

    public int id
    {
        get;
        set;
    }
    public string name
    {
        get;
        set;
    }
    /// <summary>
    /// 技能冷却时间(技能的总时间)
    /// </summary>
    public float cdTime
    {
        get;
        set;
    }
    public float hurtRate
    {
        get;
        set;
    }
    public string skillTmRadius
    {
        get;
        set;
    }
    public List<float> lstShakeParam
    {
        get;
        set;
    }
    public float shakeDelayTm
    {
        get;
        set;
    }

    public int strikeType
    {
        get;
        set;
    }
    /// <summary>
    /// 技能距离
    /// </summary>
    public float atkSkillDist
    {
        get;
        set;
    }
    /// <summary>
    /// 技能时间列表(为了清除怪物的状态，不受干扰)
    /// </summary>
    public List<float> atkSkillTmList
    {
        get;
        set;
    }
    public float behaviorTime
    {
        get;
        set;
    }
    public string iconName
    {
        get;
        set;
    }

    public static void Init(string _path)
    {
        // If the resource is missing, LoadJson returns null and strData.Length throws here.
        string[] strData = ConfigLoadJson.LoadJson(_path);
        for (int i = 0; i < strData.Length; i++)
        {

            JsonData jd = JsonMapper.ToObject(strData[i]);  

            SkillData data = new SkillData();
            
            data.id = int.Parse(jd["id"].ToString());            
            data.cdTime = float.Parse(jd["cdTime"].ToString());
            data.strikeType = int.Parse(jd["strikeType"].ToString());
            data.atkSkillDist = float.Parse(jd["atkSkillDist"].ToString());
            data.iconName = jd["iconName"].ToString();

            // These times are separated by '*' and parsed strictly, so an empty or bad token
            // throws. cameraShakeParam below instead goes through the lenient '|' splitter and
            // becomes an empty list when empty.
            string atkSkillTmList = jd["atkSkillTmList"].ToString();
            string[] str = atkSkillTmList.Split('*');
            int j = 0;
            int length = str.Length;
            data.atkSkillTmList = new List<float>();
            for (j = 0; j < length; j++)
            {
                data.atkSkillTmList.Add(float.Parse(str[j]));
            }
            data.behaviorTime = float.Parse(jd["behaviorTime"].ToString());
            data.hurtRate = float.Parse(jd["hurtRate"].ToString());

            data.lstShakeParam = DataReader.SplitStringToFloatList(jd["cameraShakeParam"].ToString(), '|');
            data.shakeDelayTm = float.Parse(jd["shakeDelayTm"].ToString());

            // The first record for an id wins; later duplicates, including those from a repeated
            // Init call, are dropped without notice.
            if (!s_dicSkillData.ContainsKey(data.id))
            {
                s_dicSkillData.Add(data.id, data);
            }
        }

    }
    /// <summary>
    /// Returns the shared dictionary itself, so a caller's changes are seen by every other user.
    /// </summary>
    public static Dictionary<int, SkillData> GetSkillDataDic()
    {
        return s_dicSkillData;
    }
}
