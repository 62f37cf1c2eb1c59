using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: NoGameExceptions]

/// <summary>Fails a test during which a script threw: the engine, as Unity does, logs the exception and plays on.</summary>
class NoGameExceptionsAttribute : Xunit.Sdk.BeforeAfterTestAttribute
{
    /// <summary>
    /// Debug.exceptions is static, so it must be emptied before each test.
    /// </summary>
    public override void Before(System.Reflection.MethodInfo test) { Debug.exceptions.Clear(); }
    public override void After(System.Reflection.MethodInfo test) { Assert.Empty(Debug.exceptions); }
}

/// <summary>
/// A module initializer runs before any test, so TIME_URL is set before any scene is loaded.
/// </summary>
static class TestSetup
{
    /// <summary>The main scene asks the game's time server on every visit: the tests run their own on this machine.</summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void PointTheGameAtALocalTimeServer() { System.Environment.SetEnvironmentVariable("TIME_URL", TimeServer.Start()); }
}

public class TitleTests
{
    [Theory]
    [InlineData(null, "Guide")]
    [InlineData("yes", "MainS")]
    public void TapOnTheTitleLeadsToHeroCreationOrTheMainScene(string havehero, string next)
    {
        Host host = new Host();
        if (havehero != null) PlayerPrefs.SetString("havehero", havehero);
        // The stub reports sound as off, and the title must carry that into DataManager.
        AndroidJavaObject.sound = false;
        host.Start();
        Assert.False(DataManager.IsSoundPlay);
        host.Execute("click Title");
        Assert.Contains("sprite Loading/White", host.Look());
        // The white fade takes 0.8 s before the Loading scene. About 0.5 s later it has moved on.
        host.Execute("wait 0.8");
        Assert.Equal("Loading", host.Scene);
        host.Execute("wait 0.5");
        Assert.Equal(next, host.Scene);
    }
}
