// The start program (not Unity): plays the part of Unity's player and no more. It sets the persistent data
// folder, makes the one object of each scene that the code looks up and no code makes (the first scene's
// GameInterface; the battle scene Game2's camera rig "Camera", CameraManager.SetUp), runs frames of 1/30 s and
// reads typed commands:
//   frames N | click PATH | down PATH | key NAME | hold NAME N | send OBJECT METHOD ARG | show | quit
// Usage: dotnet run --project stubs/UnityPlayer -- [data folder] < commands.txt
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
    const float FrameTime = 1f / 30f;

    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = Encoding.UTF8;
        Engine.Boot(args.Length > 0 ? args[0] : System.IO.Path.Combine(Environment.CurrentDirectory, "save"));
        new GameObject("GameInterface").AddComponent<GameInterface>();
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "Game2") MakeCameraRig();
        };
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "quit") break;
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("command failed: " + e.Message);
            }
        }
        Engine.Quit();
        return 0;
    }

    // Game2's camera rig: its first child is the scene camera with the settings that CameraManager.SetUp reads.
    static void MakeCameraRig()
    {
        var rig = new GameObject("Camera");
        var eye = new GameObject("Main Camera");
        eye.tag = "MainCamera";
        eye.transform.SetParent(rig.transform, false);
        eye.AddComponent<Camera>();
        var settings = eye.AddComponent<CameraTest>();
        settings.m_FOV = 40f;
        settings.m_InitialPos = new Vector3(0f, 3f, 13f);
        settings.m_InitialRotate = Quaternion.Euler(10f, 180f, 0f);
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                Frames(int.Parse(w[1]));
                break;
            case "click":
            case "down":
                Tap(w[1], w[0] == "click");
                break;
            case "key":
                Hold(w[1], 1);
                break;
            case "hold":
                Hold(w[1], int.Parse(w[2]));
                break;
            case "send":
                GameObject target = GameObject.Find(w[1]);
                if (target == null) Console.WriteLine("no object " + w[1]);
                else target.SendMessage(w[2], w.Length > 3 ? w[3] : "", SendMessageOptions.DontRequireReceiver);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command " + w[0]);
                break;
        }
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame(FrameTime);
    }

    static void Hold(string name, int frames)
    {
        KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
        Input.SetKeyHeld(key, true);
        Frames(frames);
        Input.SetKeyHeld(key, false);
        Frames(1);
    }

    // A tap as the EventSystem delivers it: press on the object, then release and click.
    static void Tap(string path, bool click)
    {
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            Console.WriteLine("no active object at " + path);
            return;
        }
        var data = new PointerEventData(EventSystem.current);
        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
        if (!click) return;
        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler);
    }

    // The screen as text: each active panel under the canvas, its visible texts, bars and buttons; then the scene's
    // characters (objects with a CharacterController), where they stand and the texts above them.
    static void Show()
    {
        GameObject canvas = GameObject.Find("UICamera/Canvas");
        if (canvas == null)
        {
            Console.WriteLine("no canvas");
            return;
        }
        foreach (Transform panel in canvas.transform)
        {
            if (!panel.gameObject.activeInHierarchy) continue;
            Console.WriteLine("[" + panel.name + "]");
            ShowTree(panel, "");
        }
        var characters = Engine.Live<CharacterController>();
        if (characters.Count == 0) return;
        Console.WriteLine("[Scene]");
        foreach (CharacterController c in characters)
        {
            Console.WriteLine("  " + c.name + " " + c.transform.position);
            // The texts shown above it (damage numbers), as on screen.
            foreach (var t in c.GetComponentsInChildren<UnityEngine.UI.Text>())
            {
                if (t.enabled && !string.IsNullOrEmpty(t.text)) Console.WriteLine("    " + t.name + ": " + t.text);
            }
        }
    }

    static void ShowTree(Transform t, string path)
    {
        foreach (Transform child in t)
        {
            if (!child.gameObject.activeInHierarchy) continue;
            string p = path + child.name;
            var text = child.GetComponents<UnityEngine.UI.Text>();
            if (text.Length > 0 && text[0].enabled && !string.IsNullOrEmpty(text[0].text)) Console.WriteLine("  " + p + ": " + text[0].text);
            var image = child.GetComponents<UnityEngine.UI.Image>();
            if (image.Length > 0 && image[0].enabled && image[0].fillAmount < 1f) Console.WriteLine("  " + p + ": fill " + image[0].fillAmount.ToString("0.00"));
            foreach (Component c in child.GetComponents<Component>())
            {
                if (c is IPointerClickHandler || c is IPointerDownHandler)
                {
                    Console.WriteLine("  " + p + " (button)");
                    break;
                }
            }
            ShowTree(child, p + "/");
        }
    }
}
