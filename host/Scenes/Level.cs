// The Level scene.
using UnityEngine;

public static partial class Scenes
{
    static void Level()
    {
    }

    static void GuideZhandou()
    {
    }

    static void LevelPrefabs()
    {
    }
}
