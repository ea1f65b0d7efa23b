/*
 * Plain data classes describing a level as nested lists. The root holds levels, each level holds
 * paragraphs, each paragraph holds rounds plus barriers and gifts, and each round holds monsters
 * with position and angle arrays. All members are public fields with starting values, so a fresh
 * instance serializes with those values. TestMMMM round-trips the root through LitJson.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateJsonLevelEditor
{
    /// <summary>
    /// Starts empty, so serializing a new root produces an empty level list.
    /// </summary>
    public List<TestLevel> m_lstLevel = new List<TestLevel>();
}

public class TestLevel
{
    /// <summary>
    /// 关卡ID
    /// </summary>
    public int levelId = 2;
    public List<TestParagraph> m_lstParagraph = new List<TestParagraph>();
}
public class TestParagraph
{
    public double m_fLimitPoint = 47;

    public List<TestRound> m_lstRound = new List<TestRound>();

    public List<TestEditorBarrier> m_lstBarrier=new List<TestEditorBarrier>();
    public List<TestEditorGift> m_lstGift = new List<TestEditorGift>();
}

public class TestRound
{
    public double m_fCreateTime = 4;

    public List<TestEditorMonster> m_lstMonster = new List<TestEditorMonster>();
}

public class TestEditorMonster
{
    /// <summary>
    /// 要创建的怪物的ID
    /// </summary>
    public int m_iMonsterId = 0;

    /// <summary>
    /// 创建坐标
    /// </summary>
    public double[] pos;
    /// <summary>
    /// 创建角度
    /// </summary>
    public double[] angle;
}
/// <summary>
/// 障碍物
/// </summary>
public class TestEditorBarrier
{
    /// <summary>
    /// 障碍物ID
    /// </summary>
    public int barrierId = 0;
    /// <summary>
    /// 创建坐标
    /// </summary>
    public double[] pos;
    /// <summary>
    /// 创建角度
    /// </summary>
    public double[] angle;
}

public class TestEditorGift
{
    public int giftId;

    public double x;
}
