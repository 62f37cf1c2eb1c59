// The Guide scene.
using UnityEngine;

public static partial class Scenes
{
    static void Guide()
    {
    }
}
