/*
 * Base for the scene tests: each test starts from cleared settings, cleared achievements and a
 * fixed seed, then builds a scene. It offers finders for circles, upgrades, score texts and
 * sounds, and helpers to start a round, copy templates, deliver collisions and triggers, and
 * capture console output.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds a fresh scene through the example's scene class and plays the host's part.
public abstract class SceneTest
{
    protected readonly GameScene scene;

    protected SceneTest()
    {
        // Clearing the static stores keeps one test's saved values and achievements out of the
        // next, and seed 7 makes the random spawns the same on every run.
        PlayerPrefs.DeleteAll();
        Social.reported.Clear();
        UnityEngine.Random.InitState(7);
        scene = new GameScene();
    }

    protected GameObject[] Circles => scene.Children(scene.circleSpawn.circleParent);

    protected GameObject[] Upgrades => scene.Children(scene.circleSpawn.upgradeParent);

    protected UnityEngine.UI.Text[] ScoreAnims => Engine.objects.Where(o => o.name == "ScoreAnimText(Clone)").Select(o => o.GetComponent<UnityEngine.UI.Text>()).ToArray();

    protected AudioSource Source(string name) => scene.audioManager.sounds.First(s => s.name == name).source;

    protected void StartRound()
    {
        // Play comes between two frames, so each test starts after the round has had a frame.
        Engine.RunFrame();
        scene.Play();
        Engine.RunFrame();
    }

    protected static GameObject Copy(GameObject template)
    {
        GameObject copy = Object.Instantiate(template, Vector3.zero, Quaternion.identity);
        // Activated so the copy takes part whatever the template's own state.
        copy.SetActive(true);
        return copy;
    }

    protected void Hit(GameObject other)
    {
        scene.Collide(other);
        Engine.RunFrame();
    }

    protected void Touch(GameObject other)
    {
        scene.Trigger(other);
        Engine.RunFrame();
    }

    protected static string Printed(System.Action action)
    {
        // The old writer is restored in finally, so an action that throws does not leave later
        // output captured.
        TextWriter console = System.Console.Out;
        StringWriter printed = new StringWriter();
        System.Console.SetOut(printed);
        try { action(); }
        finally { System.Console.SetOut(console); }
        return printed.ToString();
    }
}
