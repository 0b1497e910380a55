// The start: plays the engine's part for the title scene (builds its objects as the scene holds them, runs frames),
// taps "start" as the button would, and runs on until LoadingManager has loaded the "Menu" scene.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        Engine.Reset("Title");
        Engine.sceneBuilder = scene => Console.WriteLine("Engine: scene \"" + scene + "\" loaded (its objects are built by the host)");

        var root = new GameObject("Title");
        root.SetActive(false);
        var tapText = Child("TapToStartText", root.transform).AddComponent<Text>();
        tapText.text = "Tap to start";
        var tap = Child("TapToStart", root.transform).AddComponent<TapToStart>();
        tap.text = tapText;

        var orc = Opening<OrcOpening>(root, "Orc", new Vector3(8, -2, 0), new Vector3(2, -2, 0));
        orc.ani = orc.GetComponentInChildren<SkeletonAnimation>(true);
        orc.targetPos = orc.transform.parent.Find("OrcTarget");

        var hero = Opening<PlayerOpening>(root, "Warrior", new Vector3(-8, -2, 0), new Vector3(-2, -2, 0));
        hero.targetPos = hero.transform.parent.Find("WarriorTarget");
        hero.gameObject.AddComponent<AudioSource>();
        hero.effect = Child("Effect", hero.transform).AddComponent<ParticleSystem>();
        hero.logo = Child("Logo", root.transform).transform;
        Child("LogoSprite", hero.logo).AddComponent<SpriteRenderer>();
        hero.qqNumber = Child("QQ", root.transform);

        root.SetActive(true);
        Console.WriteLine("Title scene alive; the text's scale is " + tapText.transform.localScale);
        for (int i = 1; i <= 8; i++)
        {
            Engine.Frames(15);
            Console.WriteLine("t=" + Time.time.ToString("0.00") + "s  \"" + tapText.text + "\" scale " + tapText.transform.localScale.x.ToString("0.00")
                + ", warrior at " + hero.transform.position + ", orc at " + orc.transform.position);
        }

        Console.WriteLine("Tap: StartButtonClick()");
        tap.StartButtonClick();
        Engine.Frames(1);
        Console.WriteLine("Loaded scene: " + Application.loadedLevelName);
    }

    // An opening actor: a Spine child, started at "from", tweening to its target marker at "to".
    static T Opening<T>(GameObject root, string name, Vector3 from, Vector3 to) where T : MonoBehaviour
    {
        var actor = Child(name, root.transform);
        actor.transform.position = from;
        Child("Spine", actor.transform).AddComponent<SkeletonAnimation>();
        var target = Child(name + "Target", root.transform).transform;
        target.position = to;
        return actor.AddComponent<T>();
    }

    // An object of the scene under its parent, so that its scripts come alive with the scene.
    static GameObject Child(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }
}
