using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh install and loads a scene with the example's builders, then plays it
// with the example's typed commands.
public abstract class SceneTest
{
    readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Scenes.Register();
    }

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame(Program.Step);
    }

    // Runs the typed lines and returns all that the game has printed so far.
    protected string Run(params string[] lines)
    {
        foreach (var line in lines)
            Program.Command(line);
        return output.ToString();
    }

    protected static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
}
