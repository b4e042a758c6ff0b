using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with a save folder of its own and the example's scenes, at
/// the main menu, as the game starts.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected const float Step = 1f / 16;

    readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    protected EngineTest()
    {
        Player.Reset();
        Directory.CreateDirectory(folder);
        Application.persistentDataPath = folder;
        Player.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene("MainMenu");
    }

    public void Dispose()
    {
        Player.Reset();
        Directory.Delete(folder, true);
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }
}
