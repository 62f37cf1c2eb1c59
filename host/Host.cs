// The host: it does Unity's part for the game's scripts. It registers the scenes and prefabs, loads the first scene,
// runs frames at 60 a second and carries out the player's typed commands (look, click, drag, type, key, wait, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class Host
{
    /// <summary>
    /// One frame lasts a sixtieth of a second; Frames advances the engine by exactly this step each
    /// time, and Wait turns seconds into a count of these steps.
    /// </summary>
    public const float FrameTime = 1f / 60;
    /// <summary>
    /// Gets each scene name as the engine reports it loaded, in load order, with repeats kept, so a
    /// caller can check which scenes a run passed through.
    /// </summary>
    public readonly List<string> scenesLoaded = new List<string>();

    public Host(int? seed = null)
    {
        // Resets the static Engine and clears the recorded analytics calls first, so that state
        // left by an earlier Host does not carry into this one.
        Engine.Reset();
        Umeng.GA.Calls.Clear();
        // With no seed, the random generator is left as it was.
        if (seed.HasValue) UnityEngine.Random.seed = seed.Value;
        Engine.SceneLoaded += name => scenesLoaded.Add(name);
        Scenes.Register();
    }

    public string Scene { get { return Engine.sceneName; } }

    /// <summary>
    /// Runs one frame after loading, so the first scene has been stepped once before any command
    /// runs.
    /// </summary>
    public void Start() { Engine.LoadScene("Loading"); Frames(1); }

    public void Frames(int count) { for (int i = 0; i < count; i++) Engine.Step(FrameTime); }

    /// <summary>
    /// The frame count is rounded: 0.5 s gives 30 frames, and 0.005 s (0.3 of a frame) gives none;
    /// a negative count makes Frames do nothing.
    /// </summary>
    public void Wait(float seconds) { Frames((int)Math.Round(seconds / FrameTime)); }

    /// <summary>Carries out one typed command and returns what it prints.</summary>
    public string Execute(string line)
    {
        // Splits into the command word and everything after it, so the argument can hold spaces.
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "look": return Look(rest);
            case "click": return Click(rest);
            // Only the first and last words count, so "drag a to b" drags a onto b, and names that
            // contain spaces cannot be dragged.
            case "drag": { string[] p = rest.Split(' '); return Drag(p[0], p[p.Length - 1]); }
            // The first word is the input's name and the rest, spaces included, is the text: "type
            // Name hello world" sets "hello world".
            case "type": { string[] p = rest.Split(new[] { ' ' }, 2); return Type(p[0], p.Length > 1 ? p[1] : ""); }
            // Whatever follows the command, it presses Escape and steps one frame.
            case "key": Input.PressKey(KeyCode.Escape); Frames(1); return "";
            // Uses the invariant culture, so "0.5" parses the same under any locale; text that is
            // not a number throws out of Execute.
            case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); return "";
            default: return "unknown command: " + words[0];
        }
    }

    // ---- finding objects ----
    /// <summary>The active objects of a tree, the root first (none if the root is hidden).</summary>
    static IEnumerable<GameObject> ActiveTree(GameObject root)
    {
        return root.GetComponentsInChildren<Transform>().Select(t => t.gameObject);
    }

    static IEnumerable<GameObject> Active()
    {
        // Walks every root and then its active subtree, so the order is root by root, each parent
        // before its children.
        return Engine.Objects.Where(g => g.transform.parent == null).SelectMany(ActiveTree);
    }

    /// <summary>
    /// Builds the full name path from the root down, for example "UI Root/ChessBoard/gem3,2".
    /// </summary>
    static string PathOf(GameObject g) { return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name; }

    /// <summary>An active object by name, or by a path of names (A/B/C) from any ancestor.</summary>
    public static GameObject Find(string path)
    {
        // An exact full path wins first. Otherwise the first active object whose name, with
        // trailing spaces trimmed, equals the argument, or whose path ends with "/" plus it, is
        // used. So "ChessBoard/gem3,2" finds "UI Root/ChessBoard/gem3,2".
        return Active().FirstOrDefault(g => PathOf(g) == path)
            ?? Active().FirstOrDefault(g => g.name.TrimEnd() == path || PathOf(g).EndsWith("/" + path));
    }

    // ---- look ----
    public string Look(string path = "")
    {
        StringBuilder sb = new StringBuilder("scene " + Scene + "\n");
        IEnumerable<GameObject> shown = Active();
        if (path != "")
        {
            GameObject root = Find(path);
            if (root == null) return "no active object " + path;
            shown = ActiveTree(root);
        }
        foreach (GameObject g in shown)
        {
            string what = Shows(g);
            // Objects that show nothing and cannot be clicked are left out; the entry starts with
            // a space, so lines read "path: ...".
            if (what != "") sb.Append(PathOf(g)).Append(':').Append(what).Append('\n');
        }
        return sb.ToString();
    }

    /// <summary>What an object shows: text, sprite, bar or toggle value, and whether it can be clicked.</summary>
    public static string Shows(GameObject g)
    {
        StringBuilder sb = new StringBuilder();
        // The chain is if-else, so each component adds at most one entry, in the order the
        // components sit on the object.
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is UILabel && ((UILabel)c).enabled) sb.Append(" \"" + ((UILabel)c).text + "\"");
            else if (c is UISprite && ((UISprite)c).enabled) sb.Append(" sprite " + ((UISprite)c).spriteName);
            else if (c is SpriteRenderer && ((SpriteRenderer)c).enabled && ((SpriteRenderer)c).sprite != null) sb.Append(" sprite " + ((SpriteRenderer)c).sprite.name);
            else if (c is UIProgressBar) sb.Append(" value " + ((UIProgressBar)c).value.ToString("0.##", CultureInfo.InvariantCulture));
            else if (c is UIToggle) sb.Append(((UIToggle)c).value ? " on" : " off");
            else if (c is UIInput) sb.Append(" input \"" + ((UIInput)c).value + "\"");
            else if (c is Animator && ((Animator)c).state != null) sb.Append(" playing " + ((Animator)c).state);
        }
        if (Clickable(g)) sb.Append(" [click]");
        return sb.ToString();
    }

    static bool Clickable(GameObject g)
    {
        Collider c = g.GetComponent<Collider>();
        Collider2D c2 = g.GetComponent<Collider2D>();
        // Any enabled 3D or 2D collider makes an object clickable; disabled ones are ignored.
        return (c != null && c.enabled) || (c2 != null && c2.enabled);
    }

    // ---- the pointer ----
    static Camera CameraFor(GameObject g)
    {
        // A camera anywhere in the object's root tree wins, so objects under the UI root use its
        // UI camera; only trees without one fall back to Camera.main.
        Camera own = g.transform.root.GetComponentInChildren<Camera>();
        return own ?? Camera.main;
    }

    static Vector3 ScreenPoint(GameObject g)
    {
        Camera cam = CameraFor(g);
        // With no camera at all, the point is the screen's corner (0, 0).
        return cam == null ? Vector3.zero : cam.WorldToScreenPoint(g.transform.position);
    }

    /// <summary>
    /// The pointer is parked here after every gesture, so no object stays under it between
    /// commands.
    /// </summary>
    static readonly Vector3 Away = new Vector3(-10000, -10000, 0);
    static bool Hit(GameObject g, Vector3 world)
    {
        Collider c = g.GetComponent<Collider>();
        Collider2D c2 = g.GetComponent<Collider2D>();
        return (c != null && c.enabled && c.Contains(world)) || (c2 != null && c2.enabled && c2.OverlapPoint(world));
    }
    // A widget's depth; an object with none is drawn by the widgets under it, and is as high as the highest of them.
    static int Depth(GameObject g)
    {
        UIWidget w = g.GetComponent<UIWidget>();
        if (w != null) return w.depth;
        UIWidget[] under = g.GetComponentsInChildren<UIWidget>();
        // An object with no widget whose children have depths 3 and 11 gets 11; one with no
        // widgets under it gets 0.
        return under.Length == 0 ? 0 : under.Max(u => u.depth);
    }

    /// <summary>As NGUI, a press goes to the highest collider at the point: the one that covers the object there, or null.</summary>
    static GameObject Cover(GameObject g, Vector3 world)
    {
        // OrderBy is stable, so among colliders of equal depth, the one latest in Active order is
        // taken.
        GameObject top = Active().Where(o => Hit(o, world)).OrderBy(Depth).LastOrDefault();
        // Only a strictly deeper collider counts as covering; the target itself, or one of equal
        // depth, gives null.
        return top != null && Depth(top) > Depth(g) ? top : null;
    }

    public string Click(string path)
    {
        GameObject g = Find(path);
        if (g == null) return "no active object " + path;
        Vector3 point = ScreenPoint(g), world = CameraFor(g).ScreenToWorldPoint(point);
        // The screen check comes before the hit tests, so an object off screen reports "not
        // clickable" even if nothing covers it.
        if (point.x < 0 || point.y < 0 || point.x > Screen.width || point.y > Screen.height) return "not clickable " + path;
        GameObject cover = Cover(g, world);
        if (cover != null) return "covered by " + cover.name;
        if (!Hit(g, world)) return "not clickable " + path;
        // Input is set before each message, so scripts that poll Input during the frame in between
        // see the button held for that frame.
        Input.mousePosition = point;
        Input.PressMouseButton(0);
        g.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Frames(1);
        Input.ReleaseMouseButton(0);
        g.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        // OnClick follows the release, as a full press and release over the same object.
        g.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Frames(1);
        Input.mousePosition = Away;
        return "";
    }

    public string Drag(string from, string to)
    {
        GameObject a = Find(from), b = Find(to);
        if (a == null || b == null) return "no active object " + (a == null ? from : to);
        Vector3 start = ScreenPoint(a), end = ScreenPoint(b);
        Camera cam = CameraFor(a);
        // Covering is checked only at the start point, and no screen bounds are checked.
        GameObject cover = Cover(a, cam.ScreenToWorldPoint(start));
        if (cover != null) return "covered by " + cover.name;
        Input.mousePosition = start;
        Input.PressMouseButton(0);
        a.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Frames(1);
        GameObject over = a;
        const int steps = 10;
        for (int i = 1; i <= steps; i++)
        {
            // Moves in ten equal screen-space steps; at i = 5 the pointer is halfway between the
            // two objects.
            Input.mousePosition = Vector3.Lerp(start, end, (float)i / steps);
            Vector3 world = cam.ScreenToWorldPoint(Input.mousePosition);
            // Unlike Cover, this takes the last hit in Active order without comparing depths; a
            // step that hits nothing keeps the previous object.
            GameObject now = Active().LastOrDefault(g => Hit(g, world));
            if (now != null && now != over)
            {
                over.SendMessage("OnDragOut", SendMessageOptions.DontRequireReceiver);
                now.SendMessage("OnDragOver", SendMessageOptions.DontRequireReceiver);
                over = now;
            }
            Frames(1);
        }
        Input.ReleaseMouseButton(0);
        // The release goes to the object the drag started on, and no OnClick is sent, so a drop is
        // never also a click.
        a.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        Frames(1);
        Input.mousePosition = Away;
        return "";
    }

    public string Type(string path, string text)
    {
        GameObject g = Find(path);
        // A missing object and an object without a UIInput both give "no input".
        UIInput input = g == null ? null : g.GetComponent<UIInput>();
        if (input == null) return "no input " + path;
        // Sets the value directly in one step, then runs one frame so scripts can react to it.
        input.value = text;
        Frames(1);
        return "";
    }
}
