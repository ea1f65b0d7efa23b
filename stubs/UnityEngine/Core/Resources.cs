// Stand-in for UnityEngine.Resources and TextAsset (not Unity): text assets from the Resources folder beside the
// program; any other asset (prefab, sprite, clip) the project doesn't ship is a blank placeholder, one per path.
// A placeholder prefab carries the project's MonoBehaviour of the same name, if there is one (Prefabs/UI/Payment).
// A prefab with a view file (`<path>.view.json`) is built from it (View.cs).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            Object asset;
            if (s_Cache.TryGetValue(key, out asset)) return asset;
            string file = FindFile(path);
            bool view = file != null && file.EndsWith(".view.json");
            if (view && (type == typeof(Object) || type == typeof(GameObject)))
            {
                asset = View.Build(Path.GetFileName(path), File.ReadAllText(file), ComponentNamed);
                Type script = ScriptNamed(asset.name);
                if (script != null && ((GameObject)asset).Lookup(script) == null) ((GameObject)asset).AddComponent(script);
            }
            else if (file != null && !view && (type == typeof(Object) || type == typeof(TextAsset)))
            {
                string text = File.ReadAllText(file);
                if (text.Length > 0 && text[0] == '\uFEFF') text = text.Substring(1);
                asset = new TextAsset { text = text };
            }
            else if (type == typeof(Object) || type == typeof(GameObject))
            {
                var prefab = new GameObject(Path.GetFileName(path), true, true);
                Type script = ScriptNamed(prefab.name);
                if (script != null) prefab.AddComponent(script);
                asset = prefab;
            }
            else if (type == typeof(TextAsset) || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract
                || typeof(Component).IsAssignableFrom(type))
            {
                return null;
            }
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
            }
            asset.name = Path.GetFileName(path);
            s_Cache[key] = asset;
            return asset;
        }

        static Type ScriptNamed(string name)
        {
            Type t = ComponentNamed(name);
            return t != null && typeof(MonoBehaviour).IsAssignableFrom(t) ? t : null;
        }

        static Type ComponentNamed(string name)
        {
            // The game's scripts in this stand-in's own load context (a test may host a second copy of the game).
            foreach (System.Reflection.Assembly a in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Resources).Assembly).Assemblies)
            {
                Type t = a.GetType(name, false);
                if (t != null && t.Assembly != typeof(Resources).Assembly && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) return t;
            }
            return null;
        }

        static string FindFile(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*")) return f;
            return null;
        }
    }
}
