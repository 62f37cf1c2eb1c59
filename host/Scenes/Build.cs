// Helpers the scene builders use to make objects and components in code, as Unity's editor would.
using System;
using UnityEngine;

public static class Build
{
    /// <summary>A new object under the parent (or a root), at a local position.</summary>
    public static GameObject Node(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // false keeps the new object's local transform, so it takes on the parent's scale.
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

    /// <summary>A sprite renderer showing a (blank) texture by its Resources path, of a size in pixels.</summary>
    public static SpriteRenderer Sprite(GameObject go, string texture, float width = 100, float height = 100)
    {
        // A 100 x 100 rect at 100 pixels per unit makes a 1 x 1 world-unit sprite, pivoted at its
        // centre.
        return go.With<SpriteRenderer>(r => r.sprite = UnityEngine.Sprite.Create(new Texture2D { name = texture }, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 100));
    }

    /// <summary>A new object showing a texture with a sprite renderer (world units).</summary>
    public static GameObject Shown(string name, GameObject parent, string texture, float x = 0, float y = 0)
    {
        GameObject go = Node(name, parent, x, y);
        Sprite(go, texture);
        return go;
    }

    /// <summary>A new object showing an NGUI sprite (UI pixels).</summary>
    public static GameObject Pic(string name, GameObject parent, string sprite, float x = 0, float y = 0)
    {
        GameObject go = Node(name, parent, x, y);
        go.With<UISprite>(s => s.spriteName = sprite);
        return go;
    }

    public static UILabel Label(string name, GameObject parent, string text = "", float x = 0, float y = 0)
    {
        return Node(name, parent, x, y).With<UILabel>(l => l.text = text);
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
        // Qualified because this method is itself named Camera.
        return go.With<UnityEngine.Camera>(c => c.orthographicSize = size);
    }

    /// <summary>NGUI's root: scaled so that 1136 UI pixels span the UI camera's view; lay its children out in pixels.</summary>
    public static GameObject UIRoot(string name = "UI Root")
    {
        GameObject root = Node(name);
        root.With<UIRoot>();
        // Untagged, so Camera.main stays the scene's MainCamera-tagged camera; orthographic size
        // 1.
        Camera("Camera", "Untagged", 1, root).gameObject.With<UICamera>();
        return root;
    }

    /// <summary>An iTweenEvent that a script plays by name.</summary>
    public static iTweenEvent Tween(GameObject go, string name, iTweenEvent.TweenType type, params object[] values)
    {
        // iTween.Hash reads the values as alternating key, value pairs: "scale", Vector3.zero,
        // "time", 0.3f.
        return go.With<iTweenEvent>(e => { e.tweenName = name; e.type = type; e.Values = iTween.Hash(values); });
    }

    // A clip whose last event hides its object loops: the Animator keeps its state while hidden, so it plays again when shown.
    public static AnimationClip Clip(float length, bool loop = false, string next = null)
    {
        return new AnimationClip { length = length, loop = loop, next = next };
    }

    /// <summary>Gives the animator its clips by state (name, clip, name, clip, ...); the first plays from the start.</summary>
    public static Animator Clips(Animator animator, string first, AnimationClip clip, params object[] more)
    {
        animator.defaultState = first;
        animator.clips[first] = clip;
        // Read two at a time; a trailing odd element is ignored, and a repeated name overwrites
        // the earlier clip.
        for (int i = 0; i + 1 < more.Length; i += 2) animator.clips[(string)more[i]] = (AnimationClip)more[i + 1];
        return animator;
    }

    /// <summary>A tutorial's guide sprite (world units under the UI root): it idles, and flies between steps.</summary>
    public static GameObject GuideSprite(GameObject parent, float x, float y)
    {
        GameObject sprite = Shown("GuideSprite", parent, "Guide/jingling", x, y);
        // The 1-unit sprite scaled by 113.6 spans 113.6 units of its parent, i.e. 113.6 UI pixels
        // under the UI root.
        sprite.transform.localScale = Vector3.one * 113.6f;
        Clips(sprite.With<Animator>(), "idle", Clip(1f, true), "fly", Clip(1f, true));
        return sprite;
    }

    /// <summary>A page-flip book (BookCtr): six page frames, then the parts it opens to (Body, and Top and Buttom if asked),
    /// hidden until it opens.</summary>
    public static BookCtr Book(string name, GameObject parent, bool top = true, bool buttom = true)
    {
        GameObject book = Node(name, parent);
        GameObject[] pages = new GameObject[6];
        // The frames are book1 to book6, each showing the sprite of its own name, all hidden.
        for (int i = 0; i < 6; i++) pages[i] = Pic("book" + (i + 1), book, "book" + (i + 1)).Inactive();
        return book.With<BookCtr>(b =>
        {
            b.book1 = pages[0]; b.book2 = pages[1]; b.book3 = pages[2]; b.book4 = pages[3]; b.book5 = pages[4]; b.book6 = pages[5];
            // Parts not asked for stay null; the others start hidden, at y 300, 100 and -50.
            if (top) b.Top = Node("Top", book, 0, 300).Inactive();
            b.Body = Node("Body", book, 0, 100).Inactive();
            if (buttom) b.Buttom = Node("Buttom", book, 0, -50).Inactive();
        });
    }
}
