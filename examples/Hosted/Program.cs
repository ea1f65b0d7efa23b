// Example (not Unity, not game code): the host's part for the scripts that no game object or caller starts. It makes
// the objects a scene would hold, puts each script on one (or calls it as the editor or a button would), runs frames
// of the stand-in's player loop and prints what each script did.
// Usage: dotnet run --project examples/Hosted
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const float FrameTime = 1f / 30f;

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Engine.Boot(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "hosted-example"));
        DataReader.LoadAllDataBase(); // the data tables, as the game loads them at start (MonsterData for the models)

        Console.WriteLine("== TestMMMM.Start and Test.Start (they log themselves)");
        new GameObject("TestMMMM").AddComponent<TestMMMM>();
        new GameObject("Test").AddComponent<Test>();
        Engine.Frame(FrameTime);

        Console.WriteLine("== LevelEditorManager: level 6 of DataBase/LevelEditorData");
        // The scene's models Model/<id>: 101, 103 and 114 are there (each with a child naming it, to show which one a
        // copy came from); 102 (monster 1002) and 115 (barrier 9002) are not, so those fall back to 101 and 114.
        var models = new GameObject("Model");
        foreach (int id in new[] { 101, 103, 114 })
        {
            var model = new GameObject(id.ToString());
            model.transform.SetParent(models.transform, false);
            new GameObject("model_" + id).transform.SetParent(model.transform, false);
        }
        var data = LitJson.JsonMapper.ToObject<CreateJsonLevelEditor>(Resources.Load<TextAsset>("DataBase/LevelEditorData").text);
        TestLevel level = data.m_lstLevel.Find(l => l.levelId == 6);
        var manager = new LevelEditorManager("Level_" + level.levelId);
        for (int p = 0; p < level.m_lstParagraph.Count; p++)
        {
            TestParagraph paragraph = level.m_lstParagraph[p];
            manager.CreateParagraph(p + 1);
            for (int r = 0; r < paragraph.m_lstRound.Count; r++)
            {
                manager.CreateRound(p + 1, r + 1).createTime = (float)paragraph.m_lstRound[r].m_fCreateTime;
                foreach (TestEditorMonster monster in paragraph.m_lstRound[r].m_lstMonster)
                    manager.CreateMonster(p + 1, r + 1, monster.m_iMonsterId);
            }
            foreach (TestEditorBarrier barrier in paragraph.m_lstBarrier)
                manager.CreateBarrier(barrier.barrierId, manager.GetParagraphTran(p + 1));
        }
        Print(manager.m_parent, "");

        Console.WriteLine("== TestTrans.LateUpdate: the hero (RoleService's player) placed 3 units beside it");
        ChallengePanel.SetFightRole(); // the hero as a battle makes it: the shown hero's fight data, then CreateRole
        SingletonNoMono<RoleService>.Instance.CreateRole();
        Transform hero = SingletonNoMono<RoleService>.Instance.GetPlayer().transform;
        var turner = new GameObject("TestTrans").AddComponent<TestTrans>().transform;
        turner.position = hero.position + new Vector3(3f, 0f, 0f);
        Console.WriteLine("before: hero at " + hero.position + ", TestTrans at " + turner.position + ", euler " + turner.eulerAngles);
        Engine.Frame(FrameTime);
        Console.WriteLine("after:  TestTrans euler " + turner.eulerAngles);

        Console.WriteLine("== StartUpClick.OnClick");
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene loaded: " + scene.name);
        new GameObject("StartUp").AddComponent<StartUpClick>().OnClick();
        Engine.Frame(FrameTime);
        Engine.Quit();
    }

    static void Print(Transform t, string indent)
    {
        var round = t.GetComponent<LevelEditorRound>();
        Console.WriteLine(indent + t.name + (round != null ? " (createTime " + round.createTime + ")" : ""));
        foreach (Transform child in t) Print(child, indent + "  ");
    }
}
