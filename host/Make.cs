// The host's building blocks: what Unity's scene and prefab files would hold, made in code.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Make
{
    /// <summary>A new object under parent, with a tag and a local position.</summary>
    public static GameObject Obj(string name, Transform parent = null, string tag = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        if (tag != null) g.tag = tag;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>A new UI object (with a RectTransform) under parent.</summary>
    public static GameObject UI(string name, Transform parent = null)
    {
        var g = new GameObject(name, typeof(RectTransform));
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>A new object holding component T; UI components get a RectTransform.</summary>
    public static T Add<T>(string name, Transform parent = null, string tag = null) where T : Component
    {
        GameObject g = typeof(Graphic).IsAssignableFrom(typeof(T)) || typeof(T) == typeof(Button) ? UI(name, parent) : Obj(name, parent, tag);
        if (tag != null) g.tag = tag;
        return g.AddComponent<T>();
    }

    /// <summary>Sets a serialized field of o by name, private ones too, as the scene file would.</summary>
    public static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue(o, value);

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>A box collider of the given size on g.</summary>
    public static BoxCollider2D Box(GameObject g, float w, float h)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        return box;
    }

    /// <summary>
    /// Gives each serialized reference of c that is still empty a blank child object named after
    /// the field (a placeholder for what the scene file would hold); lists and arrays stay as set.
    /// </summary>
    public static T Fill<T>(T c, int depth = 2) where T : Component
    {
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null) continue;
                Type type = f.FieldType;
                if (type == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.transform));
                else if (type == typeof(RectTransform)) f.SetValue(c, UI(f.Name, c.transform).transform);
                else if (type == typeof(Transform)) f.SetValue(c, Obj(f.Name, c.transform).transform);
                else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Component) && type != typeof(MonoBehaviour))
                {
                    GameObject g = typeof(Graphic).IsAssignableFrom(type) || type == typeof(Button) ? UI(f.Name, c.transform) : Obj(f.Name, c.transform);
                    Component added = g.AddComponent(type);
                    if (type == typeof(Button)) g.AddComponent<Image>();
                    f.SetValue(c, added);
                    if (depth > 0 && added is MonoBehaviour && added.GetType().Assembly != typeof(Engine).Assembly) Fill(added, depth - 1);
                }
            }
        return c;
    }
}
