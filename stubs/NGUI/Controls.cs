// Stand-in for NGUI's event and control classes (EventDelegate, UIButton, UIToggle, UIProgressBar, UISlider, UIEventListener, UITable, NGUITools), written from the game's calls (not NGUI's code).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    EventDelegate(Callback call) { callback = call; }

    // Adds the callback unless the list already holds it.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate d in list) if (d.callback == callback) return d;
        EventDelegate e = new EventDelegate(callback);
        list.Add(e);
        return e;
    }

    // Runs each callback, skipping one on a destroyed component.
    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Callback c = list[i].callback;
            if (c != null && !(c.Target is Object && !(Object)c.Target)) c();
        }
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    string mNormalSprite;

    // Also shown on the button's own sprite, if it has one.
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

// A check box; toggles sharing a non-zero group act as tabs: turning one on turns the other enabled ones off.
public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> enabledToggles = new List<UIToggle>();

    public int group;
    bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            if (value && group != 0)
                foreach (UIToggle t in enabledToggles.ToArray())
                    if (t != this && t && t.group == group) t.value = false;
        }
    }

    void OnEnable() { enabledToggles.Add(this); }
    void OnDisable() { enabledToggles.Remove(this); }

    // A grouped toggle only turns on; a lone one flips.
    void OnClick() { if (enabled) value = group != 0 || !value; }
}

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}

// While pressed, the value follows the pointer across the slider's box collider, left (0) to right (1).
public class UISlider : UIProgressBar
{
    bool pressed;

    void OnPress(bool down) { pressed = down; Follow(); }
    void Update() { if (pressed) Follow(); }

    void Follow()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null || UICamera.currentCamera == null) return;
        Vector3 local = transform.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition));
        value = local.x / box.size.x + 0.5f;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }

    void OnClick() { if (enabled && onClick != null) onClick(gameObject); }
    void OnPress(bool pressed) { if (enabled && onPress != null) onPress(gameObject, pressed); }
}

// Lays out its active children in a grid of `columns` (0: one column), cells as big as the largest child widget.
public class UITable : MonoBehaviour
{
    public enum Sorting { None, Custom }

    public int columns;
    public Sorting sorting = Sorting.None;
    public bool repositionNow;
    int lastCount = -1;

    public void Reposition()
    {
        List<Transform> items = new List<Transform>();
        foreach (Transform t in transform) if (t.gameObject.activeSelf) items.Add(t);
        if (sorting != Sorting.None) items = items.OrderBy(t => t.name, StringComparer.Ordinal).ToList();
        float w = 0, h = 0;
        foreach (Transform t in items)
        {
            UIWidget widget = t.GetComponent<UIWidget>();
            if (widget == null) continue;
            w = Mathf.Max(w, widget.width * t.localScale.x);
            h = Mathf.Max(h, widget.height * t.localScale.y);
        }
        int cols = columns > 0 ? columns : 1;
        for (int i = 0; i < items.Count; i++)
            items[i].localPosition = new Vector3((i % cols) * w, -(i / cols) * h, items[i].localPosition.z);
        lastCount = transform.childCount;
    }

    // Also lays out again when children come or go (a Destroy takes effect at the end of the frame).
    void LateUpdate()
    {
        if (repositionNow || transform.childCount != lastCount)
        {
            repositionNow = false;
            Reposition();
        }
    }
}

public static class NGUITools
{
    // A copy of prefab ("<name>(Clone)") under parent, keeping the prefab's local position, rotation and scale.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        // NGUI's AddChild also gives the copy its parent's layer and resets its local position,
        // rotation and scale; this one does neither.
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
}
