/*
 * Builds a scene hierarchy for editing a level: a root from the constructor, paragraphs under it,
 * rounds under a paragraph, and monsters under a round. Dictionaries index the created paragraph
 * and round transforms and cache model objects found in the scene, which are cloned for monsters
 * and barriers. Calls must follow that order, because each parent lookup throws
 * KeyNotFoundException if that parent was not created first.
 */
using System.Collections.Generic;
using UnityEngine;

//关卡编辑器管理类
public class LevelEditorManager
{
    //段落游戏物体名称
    public const string PARAGRAPH = "Paragraph_";
    //轮次游戏物体名称
    public const string ROUND = "Round_";

    Dictionary<int, Transform> m_dicParagraph = new Dictionary<int, Transform>();
    /// <summary>
    /// Keys join paragraph and round with '_', e.g. paragraph 2, round 3 gives "2_3".
    /// </summary>
    Dictionary<string, Transform> m_dicRound = new Dictionary<string, Transform>();
    /// <summary>
    /// Caches GameObject.Find results by model id, including misses stored as null.
    /// </summary>
    Dictionary<int, GameObject> m_dicModel = new Dictionary<int, GameObject>();

    public Transform m_parent
    {
        get;
        private set;
    }

    public LevelEditorManager(string _levelName)
    {
        GameObject go = new GameObject(_levelName);
        go.transform.position = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
        m_parent = go.transform;
    }
    //创建Paragraph游戏物体
    public void CreateParagraph(int _bParagraph)
    {
        GameObject go = new GameObject(PARAGRAPH + _bParagraph);
        go.transform.position = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.parent = m_parent;
        // Creating the same paragraph number twice throws in Add after the object is already made.
        m_dicParagraph.Add(_bParagraph, go.transform);
    }
    //创建Round游戏物体
    public LevelEditorRound CreateRound(int _bParagraph, int _bRound)
    {
        GameObject go = new GameObject(ROUND + _bRound);
        go.transform.position = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.parent = m_dicParagraph[_bParagraph];
        m_dicRound.Add(_bParagraph + "_" + _bRound, go.transform);
        return go.AddComponent<LevelEditorRound>();
    }
    //创建普通物体
    public void CreateObj(string _name, Vector3 _pos, int _bParagraph)
    {
        // The object is built at the root first; assigning Transform.parent afterwards keeps its
        // world position, so _pos stays a world coordinate.
        GameObject go = CreateObj(_name, _pos, null);
        go.transform.parent = m_dicParagraph[_bParagraph].transform;
    }
    //创建物体并确定父级
    public GameObject CreateObj(string _name, Vector3 _pos, Transform _parent)
    {
        GameObject go = new GameObject(_name);
        go.transform.position = _pos;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.parent = _parent;
        return go;
    }
    //创建障碍物
    public GameObject CreateBarrier(int _configId, Transform _tranParent)
    {
        // MonsterData.SetKeyGetData throws for an unknown config id, so _configId must exist in
        // monster data.
        MonsterData data = MonsterData.SetKeyGetData(_configId);
        GameObject goModel = GetModelObject(data.model);
        if (goModel == null)
        {
            // If the configured model is not found under Model, a fixed fallback model id is
            // cloned instead.
            goModel = GetModelObject(114);
        }
        GameObject go = GameObject.Instantiate<GameObject>(goModel);
        go.name = _configId.ToString();
        go.transform.parent = _tranParent;
        return go;
    }
    //创建怪物
    public GameObject CreateMonster(int _bParagraph, int _bRound, int _configId)
    {
        MonsterData data = MonsterData.SetKeyGetData(_configId);
        GameObject goModel = GetModelObject(data.model);
        if (goModel == null)
        {
            goModel = GetModelObject(101);
        }
        GameObject go = GameObject.Instantiate<GameObject>(goModel);
        go.name = _configId.ToString();
        go.transform.parent = m_dicRound[_bParagraph + "_" + _bRound];
        return go;
    }
    //获取场景的model
    public GameObject GetModelObject(int _name)
    {
        if (!m_dicModel.ContainsKey(_name))
        {
            // GameObject.Find with a path looks for a child named after the id under an object
            // called Model; it gives null when absent, and that null is cached and returned on
            // later calls too.
            m_dicModel.Add(_name, GameObject.Find("Model/" + _name.ToString()));
        }
        return m_dicModel[_name];
    }
    public Transform GetParagraphTran(int _bParagraph)
    {
        return m_dicParagraph[_bParagraph];
    }
}
