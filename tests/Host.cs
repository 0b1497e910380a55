// Plays the host's part for the tests: a fresh engine and session, and objects made as a scene holds them.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    /// <summary>A fresh engine with the named scene loaded and a new game session.</summary>
    public static GameObject Scene(string name)
    {
        Engine.Reset(name);
        Engine.sceneBuilder = null;
        // Clears every static delegate field in the game's assembly, so handlers that an earlier
        // test hung on events such as _playerTrun or _gameOver never fire into the next one.
        foreach (var type in typeof(Manager).Assembly.GetTypes())
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
                if (typeof(System.Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(null, null);
        Manager.levelInfo = new LevelInfos { localizations = new List<levelNameLocalization>(), reward = new List<GameObject>(), enemys = new List<Sprite>() };
        Manager.levelId = 0;
        Manager.ExpMult = 0;
        Application.systemLanguage = SystemLanguage.English;
        // A fixed seed, so drops, damage rolls and crits come out the same on every run.
        Random.InitState(7);
        var root = new GameObject(name);
        // The root starts inactive, so the scripts added under it only come alive at the test's
        // own SetActive(true).
        root.SetActive(false);
        return root;
    }

    /// <summary>An object of the scene under its parent (its scripts come alive when the scene does).</summary>
    public static GameObject Child(this GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static T Add<T>(this GameObject parent, string name) where T : Component
    {
        return parent.Child(name).AddComponent<T>();
    }

    /// <summary>A UI image whose sprite carries the name, as the scene's art would.</summary>
    public static Image Image(this GameObject parent, string name, string sprite = null)
    {
        var image = parent.Add<Image>(name);
        image.sprite = Resources.Load<Sprite>("Sprites/" + (sprite ?? name));
        return image;
    }

    /// <summary>Runs the engine for the given seconds of game time.</summary>
    public static void Run(float seconds)
    {
        // 30 frames per second of game time, plus one so that even a tiny span runs a frame:
        // Run(1) gives 31 frames and Run(0.01f) gives 1.
        Engine.Frames((int)(seconds * 30) + 1);
    }
}
