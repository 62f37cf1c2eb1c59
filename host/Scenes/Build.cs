// Helpers the scene builders use to make objects and components in code, as Unity's editor would.
using System;
using UnityEngine;

public static class Build
{
    /// <summary>A new object under the parent (or a root), at a local position.</summary>
    public static GameObject Node(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>Adds a component and sets its fields before the scene's Awake runs.</summary>
    public static T With<T>(this GameObject go, Action<T> set = null) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    public static GameObject Inactive(this GameObject go) { go.SetActive(false); return go; }

    /// <summary>A sprite renderer showing a (blank) texture by its Resources path.</summary>
    public static SpriteRenderer Sprite(GameObject go, string texture)
    {
        return go.With<SpriteRenderer>(r => r.sprite = UnityEngine.Sprite.Create(new Texture2D { name = texture }, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100));
    }

    public static UILabel Label(string name, GameObject parent, string text = "")
    {
        return Node(name, parent).With<UILabel>(l => l.text = text);
    }

    /// <summary>A clickable object (a box collider) with an NGUI button.</summary>
    public static UIButton Button(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = Node(name, parent, x, y);
        go.With<BoxCollider>();
        return go.With<UIButton>();
    }

    public static Camera Camera(string name, string tag, float size, GameObject parent = null)
    {
        GameObject go = Node(name, parent);
        go.tag = tag;
        return go.With<UnityEngine.Camera>(c => c.orthographicSize = size);
    }

    /// <summary>NGUI's root: scaled so that 1136 UI pixels span the UI camera's view; lay its children out in pixels.</summary>
    public static GameObject UIRoot(string name = "UI Root")
    {
        GameObject root = Node(name);
        root.With<UIRoot>();
        Camera("Camera", "Untagged", 1, root).gameObject.With<UICamera>();
        return root;
    }
}
