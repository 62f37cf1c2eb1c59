// Stand-in for iTween's iTweenPath (the path editor's component), written from the game's calls (not iTween's code).
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    static readonly List<iTweenPath> enabledPaths = new List<iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable() { enabledPaths.Add(this); }
    void OnDisable() { enabledPaths.Remove(this); }

    // A copy of the nodes of the enabled path with that name, or null.
    public static Vector3[] GetPath(string requestedName)
    {
        foreach (iTweenPath p in enabledPaths)
        {
            if (p != null && p.nodes.Count > 0 && string.Equals(p.pathName, requestedName, StringComparison.OrdinalIgnoreCase)) return p.nodes.ToArray();
        }
        return null;
    }
}
