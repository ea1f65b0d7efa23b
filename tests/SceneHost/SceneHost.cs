// Test fixture (not game code): the start program plus a test's own parts, for what no user input reaches. With
// --paid the billing stand-in answers paid: a test's own call, never the start program. "send TestHand ..." is a
// test's own hand in a battle (see TestHand).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class SceneHost
{
    static int Main(string[] args)
    {
        if (Array.IndexOf(args, "--paid") >= 0) AndroidJavaObject.PaymentAnswersPaid = true;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (GameObject.Find("TestHand") == null) UnityEngine.Object.DontDestroyOnLoad(new GameObject("TestHand").AddComponent<TestHand>().gameObject);
            if (scene.name != "Game2") return;
            // Shield charges asked for before the fight are on the level data before the hero spawns (GameScene.Setup).
            if (TestHand.s_Shield > 0) DataCenter.Instance.Get_LevelData().pDefenseCount = TestHand.s_Shield;
        };
        return Program.Main(new[] { args[0] });
    }
}

// A test's own calls, for what no code reaches: shield charges (nothing in src sets pDefenseCount) and the hero's attack
// and crit rate (the damage formula's branches need chosen values).
public class TestHand : MonoBehaviour
{
    internal static int s_Shield;

    // "send TestHand Shield 2" before the fight: two shield charges for the next battle.
    void Shield(string count)
    {
        s_Shield = int.Parse(count);
    }

    // "send TestHand Stats 0 100": the hero's attack and crit rate (percent) from now on.
    void Stats(string attackAndCrit)
    {
        string[] v = attackAndCrit.Split(' ');
        DataCenter.Instance.Get_LevelData().pAttack = int.Parse(v[0]);
        DataCenter.Instance.Get_LevelData().pCritRate = int.Parse(v[1]);
    }
}
