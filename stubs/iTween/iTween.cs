// Stand-in for iTween, written from the game's calls (not iTween's code).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only four of iTween's ease types exist in this stub, and an ease name given as a string that
    /// is not one of them leaves the tween linear; iTween itself has many more ease curves.
    /// </summary>
    public enum EaseType { linear, easeInQuad, easeInSine, easeInOutSine }

    public bool isPaused;

    string kind;
    Hashtable args;
    EaseType ease;
    float time = 1, elapsed, punched;
    new bool started;
    bool done, local, realTime;
    Vector3 a, b;
    Vector3[] path;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            h[args[i]] = args[i + 1];
        }
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "MoveTo", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "ScaleTo", args); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, "ScaleFrom", args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "RotateTo", args); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, "RotateAdd", args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "ValueTo", args); }
    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "ShakeRotation", args); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "PunchScale", args); }
    public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, "PunchPosition", args); }

    public static void Pause(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.isPaused = true;
    }

    public static void Resume(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.isPaused = false;
    }

    // Keys are read in lower case. A running tween of the same group is replaced,
    // unless the new call is identical (a call repeated every frame keeps the running one). ValueTos never conflict.
    internal static void Launch(GameObject target, string kind, Hashtable raw)
    {
        Hashtable args = new Hashtable();
        foreach (DictionaryEntry e in raw) args[e.Key.ToString().ToLowerInvariant()] = e.Value;
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.done || kind == "ValueTo" || Group(old.kind) != Group(kind)) continue;
            if (Same(old.args, args)) return;
            old.done = true;
            Destroy(old);
        }
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        // Only time and the keys read further on take effect in this stub, so iTween's delay,
        // speed, looptype and onstart arguments are ignored here, unlike in iTween.
        if (args["time"] != null) t.time = Convert.ToSingle(args["time"]);
        t.local = args["islocal"] is bool && (bool)args["islocal"];
        t.realTime = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
        object easeType = args["easetype"];
        if (easeType is EaseType) t.ease = (EaseType)easeType;
        else if (easeType is string) Enum.TryParse((string)easeType, true, out t.ease);
    }

    static string Group(string kind)
    {
        return kind.StartsWith("Scale") ? "Scale" : kind.StartsWith("Rotate") ? "Rotate" : kind;
    }

    static bool Same(Hashtable x, Hashtable y)
    {
        if (x.Count != y.Count) return false;
        foreach (DictionaryEntry e in x)
        {
            if (!y.ContainsKey(e.Key) || !Same(e.Value, y[e.Key])) return false;
        }
        return true;
    }

    static bool Same(object x, object y)
    {
        IList p = x as IList, q = y as IList;
        if (p == null || q == null || p.Count != q.Count) return Equals(x, y);
        for (int i = 0; i < p.Count; i++)
        {
            if (!Equals(p[i], q[i])) return false;
        }
        return true;
    }

    void Update()
    {
        if (done || isPaused) return;
        if (!started)
        {
            started = true;
            Begin();
        }
        elapsed += realTime ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = time <= 0 ? 1 : Math.Min(1f, elapsed / time);
        Apply(Ease(t));
        if (t < 1)
        {
            Send("onupdate", kind == "ValueTo" ? Value(Ease(t)) : args["onupdateparams"]);
            return;
        }
        done = true;
        if (kind == "ValueTo") Send("onupdate", Value(1));
        Send("oncomplete", args["oncompleteparams"]);
        Destroy(this);
    }

    void Begin()
    {
        switch (kind)
        {
            case "MoveTo":
                a = Pos;
                if (args["path"] != null)
                {
                    object[] given = ToArray(args["path"]);
                    Vector3 first = ToVector3(given[0]);
                    int skip = first == a ? 1 : 0;
                    path = new Vector3[given.Length + 1 - skip];
                    path[0] = a;
                    for (int i = skip; i < given.Length; i++) path[i + 1 - skip] = ToVector3(given[i]);
                }
                else
                {
                    path = new Vector3[] { a, Xyz(args["position"] != null ? ToVector3(args["position"]) : a) };
                }
                break;
            case "ScaleTo":
                a = transform.localScale;
                b = Xyz(args["scale"] != null ? ToVector3(args["scale"]) : a);
                break;
            case "ScaleFrom":
                b = transform.localScale;
                a = Xyz(args["scale"] != null ? ToVector3(args["scale"]) : b);
                transform.localScale = a;
                break;
            case "RotateTo":
                a = Euler;
                b = Xyz(args["rotation"] != null ? ToVector3(args["rotation"]) : a);
                b = a + new Vector3(Turn(a.x, b.x), Turn(a.y, b.y), Turn(a.z, b.z));
                break;
            case "RotateAdd":
                a = Euler;
                b = a + Xyz(args["amount"] != null ? ToVector3(args["amount"]) : Vector3.zero);
                break;
            case "ShakeRotation":
            case "PunchScale":
            case "PunchPosition":
                a = kind == "ShakeRotation" ? Euler : kind == "PunchScale" ? transform.localScale : Pos;
                b = Xyz(args["amount"] != null ? ToVector3(args["amount"]) : Vector3.zero);
                break;
        }
    }

    void Apply(float p)
    {
        switch (kind)
        {
            // In this stub a path is followed along straight segments between its nodes at an even
            // pace, while iTween follows a curve drawn through the nodes.
            case "MoveTo": Pos = Along(p); break;
            case "ScaleTo":
            case "ScaleFrom": transform.localScale = Vector3.LerpUnclamped(a, b, p); break;
            case "RotateTo":
            case "RotateAdd": Euler = Vector3.LerpUnclamped(a, b, p); break;
            // In this stub the shake is a fixed decaying sine that comes out the same on every
            // run, while iTween shakes by random amounts that shrink over the tween.
            case "ShakeRotation": Euler = a + b * (p >= 1 ? 0 : (1 - p) * (float)Math.Sin(p * Math.PI * 14)); break;
            // punches move by their change since the last frame (as iTween does), so another tween or a move still counts
            case "PunchScale": transform.localScale += b * (Punch(p) - punched); punched = Punch(p); break;
            case "PunchPosition": Pos += b * (Punch(p) - punched); punched = Punch(p); break;
        }
    }

    object Value(float p)
    {
        object from = args["from"], to = args["to"];
        if (from is Vector3) return Vector3.LerpUnclamped((Vector3)from, (Vector3)to, p);
        float f = Convert.ToSingle(from);
        return f + (Convert.ToSingle(to) - f) * p;
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
            case EaseType.easeInOutSine: return (1 - (float)Math.Cos(t * Math.PI)) / 2;
            default: return t;
        }
    }

    static float Punch(float p)
    {
        return p >= 1 ? 0 : (1 - p) * (float)Math.Sin(p * Math.PI * 4);
    }

    static float Turn(float from, float to)
    {
        float d = (to - from) % 360;
        if (d > 180) d -= 360;
        if (d < -180) d += 360;
        return d;
    }

    // The point at fraction p of the path's length.
    Vector3 Along(float p)
    {
        float total = 0;
        for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
        float left = total * p;
        for (int i = 1; i < path.Length; i++)
        {
            float d = Vector3.Distance(path[i - 1], path[i]);
            if (left <= d && d > 0) return Vector3.LerpUnclamped(path[i - 1], path[i], left / d);
            left -= d;
        }
        return path[path.Length - 1];
    }

    void Send(string key, object value)
    {
        string method = args[key] as string;
        GameObject target = args.ContainsKey(key + "target") ? args[key + "target"] as GameObject : gameObject;
        if (method != null && target != null) target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    Vector3 Xyz(Vector3 v)
    {
        if (args["x"] != null) v.x = Convert.ToSingle(args["x"]);
        if (args["y"] != null) v.y = Convert.ToSingle(args["y"]);
        if (args["z"] != null) v.z = Convert.ToSingle(args["z"]);
        return v;
    }

    static Vector3 ToVector3(object o)
    {
        if (o is Transform) return ((Transform)o).position;
        if (o is Vector2) return (Vector2)o;
        return (Vector3)o;
    }

    static object[] ToArray(object o)
    {
        IList list = (IList)o;
        object[] r = new object[list.Count];
        list.CopyTo(r, 0);
        return r;
    }

    Vector3 Pos
    {
        get { return local ? transform.localPosition : transform.position; }
        set { if (local) transform.localPosition = value; else transform.position = value; }
    }

    Vector3 Euler
    {
        get { return local ? transform.localEulerAngles : transform.eulerAngles; }
        set { if (local) transform.localEulerAngles = value; else transform.eulerAngles = value; }
    }
}
