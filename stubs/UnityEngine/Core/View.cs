// The stand-in's one view loader (not Unity): builds a prefab from its view file, `<prefab path>.view.json` under
// Resources, which holds only the prefab content the project's code reads. An object is
//   { "name": "Child", "tag": "Player", "layer": 9,
//     "components": [ { "type": "BoxCollider", "isTrigger": true } ], "children": [ ... ] }
// (the root takes its name from the file). A component's other keys are its fields or properties: numbers, strings,
// booleans, enums by name, lists as arrays, serializable classes as objects, and references to objects in the same
// prefab as paths from the root ("" is the root; a component: the one of the field's type on that object).
// The built prefab is a placeholder tree: the blank rules still apply inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class View
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static GameObject Build(string name, string json, Func<string, Type> typeNamed)
        {
            JsonElement root = JsonDocument.Parse(json).RootElement;
            var parts = new List<KeyValuePair<Component, JsonElement>>();
            GameObject prefab = Make(name, root, null, typeNamed, parts);
            // Fields are set once every object and component exists, so references find them.
            foreach (var part in parts)
            {
                foreach (JsonProperty p in part.Value.EnumerateObject())
                {
                    if (p.Name != "type") Set(part.Key, p.Name, p.Value, prefab.transform);
                }
                part.Key.gameObject.FillBlankParts(part.Key);
            }
            return prefab;
        }

        static GameObject Make(string name, JsonElement e, Transform parent, Func<string, Type> typeNamed, List<KeyValuePair<Component, JsonElement>> parts)
        {
            var go = new GameObject(name, true, true);
            if (parent != null) go.transform.SetParent(parent, false);
            JsonElement v;
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
            if (e.TryGetProperty("components", out v))
            {
                foreach (JsonElement c in v.EnumerateArray())
                {
                    string typeName = c.GetProperty("type").GetString();
                    Type type = typeNamed(typeName) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + typeName)
                        ?? typeof(GameObject).Assembly.GetType("UnityEngine.UI." + typeName);
                    if (type == null) throw new InvalidOperationException("view of " + name + ": no component type " + typeName);
                    parts.Add(new KeyValuePair<Component, JsonElement>(go.AttachComponent(type), c));
                }
            }
            if (e.TryGetProperty("children", out v))
            {
                foreach (JsonElement c in v.EnumerateArray()) Make(c.GetProperty("name").GetString(), c, go.transform, typeNamed, parts);
            }
            return go;
        }

        static void Set(object target, string member, JsonElement value, Transform root)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, Members | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, Convert(value, f.FieldType, root));
                    return;
                }
                PropertyInfo p = t.GetProperty(member, Members | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Convert(value, p.PropertyType, root));
                    return;
                }
            }
            throw new InvalidOperationException("view: " + target.GetType().Name + " has no member " + member);
        }

        static object Convert(JsonElement v, Type type, Transform root)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
            if (type.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), type);
            if (typeof(Object).IsAssignableFrom(type))
            {
                string path = v.GetString();
                Transform t = path.Length == 0 ? root : root.FindExisting(path);
                if (t == null) throw new InvalidOperationException("view: no object " + path + " in " + root.name);
                if (type == typeof(GameObject)) return t.gameObject;
                return type == typeof(Transform) ? t : t.gameObject.GetComponent(type);
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                foreach (JsonElement e in v.EnumerateArray()) list.Add(Convert(e, item, root));
                if (!type.IsArray) return list;
                Array array = Array.CreateInstance(item, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            object made = Activator.CreateInstance(type, true);
            foreach (JsonProperty p in v.EnumerateObject()) Set(made, p.Name, p.Value, root);
            return made;
        }
    }
}
