// The World1 scene.
using UnityEngine;

public static partial class Scenes
{
    static void World1()
    {
    }
}
