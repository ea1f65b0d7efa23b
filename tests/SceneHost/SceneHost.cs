// Test fixture (not game code): the start program, plus what the battle scene "Game2" would hold that the code looks
// up and that no code makes: the scene camera rig "Camera" with its camera child (CameraManager.SetUp,
// CameraManager.cs:133-147). With --paid the billing stand-in answers paid: a test's own call, never the start program.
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
        return Program.Main(new[] { args[0] });
    }
}
