using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh (objects, prefs, time and settings cleared) in "Splash".</summary>
public abstract class GameTest
{
    protected GameTest() => Scenes.StartGame();

    /// <summary>Stores the prefs, then opens the scene as its button would and runs its first frame.</summary>
    protected static void Open(string scene, params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
}
