// The MainS scene.
using UnityEngine;

public static partial class Scenes
{
    static void MainS()
    {
    }

    static void MainSPrefabs()
    {
    }
}
