// Test fixture (not game code): the start program, plus what the battle scene "Game2" would hold that the code looks
// up and that no code makes: the scene camera rig "Camera" with its camera child (CameraManager.SetUp,
// CameraManager.cs:133-147). With --paid the billing stand-in answers paid: a test's own call, never the start program.
// The typed command "strike N" is a test's own call too: it hits the hero for N as a monster's attack does
// (Monster.AtkColDispose), which the prefabs' content (the hero's "Player" tag, trigger attack boxes) would lead to.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

static class SceneHost
{
    static int Main(string[] args)
    {
        if (Array.IndexOf(args, "--paid") >= 0) AndroidJavaObject.PaymentAnswersPaid = true;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != "Game2") return;
            var rig = new GameObject("Camera");
            var eye = new GameObject("Main Camera");
            eye.tag = "MainCamera";
            eye.transform.SetParent(rig.transform, false);
            eye.AddComponent<Camera>();
            var settings = eye.AddComponent<CameraTest>();
            settings.m_FOV = 40f;
            settings.m_InitialPos = new Vector3(0f, 3f, 13f);
            settings.m_InitialRotate = Quaternion.Euler(10f, 180f, 0f);
        };
        Console.SetIn(new Strikes(Console.In));
        return Program.Main(new[] { args[0] });
    }

    sealed class Strikes : TextReader
    {
        readonly TextReader m_In;

        public Strikes(TextReader input)
        {
            m_In = input;
        }

        public override string ReadLine()
        {
            string line;
            while ((line = m_In.ReadLine()) != null && line.StartsWith("strike "))
            {
                Console.WriteLine("> " + line);
                SingletonNoMono<RoleService>.Instance.GetPlayer().Strike(int.Parse(line.Substring(7)), 0, 0, true);
            }
            return line;
        }
    }
}
