// The game's scenes in build order, each built in code with the objects its scripts use.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The scenes in build order, then the prefabs that Resources.Load finds, registered by each area's builder.</summary>
    public static void Register()
    {
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("world1", World1);
        Engine.RegisterScene("MainS", MainS);
        Engine.RegisterScene("Guide", Guide);
        Engine.RegisterScene("Level", Level);
        Engine.RegisterScene("GuideZhandou", GuideZhandou);
        MainSPrefabs();
        LevelPrefabs();
        World1Prefabs();
    }

    /// <summary>The title: tap anywhere (the Title object's collider) to go on.</summary>
    static void Loading()
    {
        Build.Camera("Main Camera", "MainCamera", 5);
        GameObject title = Build.Node("Title");
        title.With<BoxCollider>(c => c.size = new Vector3(6.4f, 11.36f, 1));
        Build.Sprite(title, "Loading/title");
        GameObject white = Build.Node("White", title).Inactive();
        title.With<Loading>(l => l.White = Build.Sprite(white, "Loading/White"));
    }
}
