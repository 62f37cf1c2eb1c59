// Stand-in for iTween's iTweenEvent (the visual editor's tween component), written from the game's calls (not iTween's code).
using System.Collections;
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
    public enum TweenType { MoveTo, ScaleTo, ScaleFrom, RotateTo }

    public string tweenName = "";
    public TweenType type;
    // The iTween.Hash arguments; a string "path" names an iTweenPath.
    public Hashtable Values = new Hashtable();

    public static iTweenEvent GetEvent(GameObject obj, string name)
    {
        foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>())
        {
            if (e.tweenName == name) return e;
        }
        return null;
    }

    public void Play()
    {
        Hashtable args = new Hashtable();
        foreach (DictionaryEntry e in Values)
        {
            bool named = e.Value is string && e.Key.ToString().ToLowerInvariant() == "path";
            args[e.Key] = named ? iTweenPath.GetPath((string)e.Value) : e.Value;
        }
        iTween.Launch(gameObject, type.ToString(), args);
    }
}
