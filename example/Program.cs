// The engine's part: loads PlayerPrefs and the menu scene, then turns typed lines into button clicks, key
// presses, contacts and frames until the input ends or the game quits, and saves PlayerPrefs.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Real length of every frame. Engine.Frame multiplies it by Time.timeScale, so "wait 1" runs
    /// Round(1 / 0.02) = 50 frames whatever the time scale is.
    /// </summary>
    public const float Step = 0.02f;
    /// <summary>
    /// The Application.quitting handler sets this. Main checks it before reading each line, so no
    /// line typed after a quit is run.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        // Engine.LoadScene looks up the builders registered here by scene index, so this has to
        // come before any scene load.
        Scenes.Register();
        // If the file is missing, every pref stays at its default, and Save later creates the file
        // at this same path.
        PlayerPrefs.Load(Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
        Application.quitting += () => quit = true;
        SceneManager.LoadScene(0);
        // One frame before the first command. Engine.Frame first builds a scene load left pending,
        // then runs Start and Update, so commands meet a running menu.
        Engine.Frame(Step);
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            // As the engine does, an error in a script is printed and the game goes on.
            try { Command(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        PlayerPrefs.Save();
    }

    // One typed line: click METHOD [OBJECT], key NAME, wait SECONDS, park, hit or show.
    public static void Command(string line)
    {
        // Repeated spaces give no empty words. A blank line gives no words at all, so
        // FirstOrDefault is null and the null case returns without a frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click":
                var method = Scenes.screen.GetType().GetMethod(words[1]);
                // GetMethod finds only public methods of the screen's runtime type. A
                // one-parameter method gets the first object in creation order named words[2],
                // inactive ones included, or null if there is none.
                method.Invoke(Scenes.screen, method.GetParameters().Length == 0 ? null : new object[] { Engine.objects.Find(o => o.name == words[2]) });
                break;
            case "key":
                // KeyCode has only Escape, so any other name throws and Main prints the error. The
                // frame below sees the key, then Engine.Frame clears it.
                Engine.keys.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                // Round(0.5 / 0.02) = 25 frames for "wait 0.5". A wait under half a step runs
                // none.
                for (int frame = (int)Math.Round(float.Parse(words[1]) / Step); frame > 0; frame--)
                    Engine.Frame(Step);
                // It returns rather than breaks, so no extra frame runs after the waited ones.
                return;
            case "park":
                // The first active collider tagged "parking", searched depth first under the
                // current activity. First throws if there is none, as in enemy-car levels.
                var spot = Activity().GetComponentsInChildren<Collider>().First(c => c.CompareTag("parking"));
                Vehicle().transform.position = spot.transform.position;
                Vehicle().SendMessage("OnTriggerEnter", spot);
                break;
            case "hit":
                var enemy = Activity().gameObject;
                Vehicle().SendMessage("OnCollisionEnter", new Collision { gameObject = enemy, contacts = new[] { new ContactPoint { point = enemy.transform.position } } });
                break;
            case "show":
                Show();
                return;
            case null:
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        // Click, key, park and hit each run one frame so their effects show up.
        Engine.Frame(Step);
    }

    static GameObject Vehicle()
    {
        var manager = GamePlaymanager._instance;
        // The order decides ties: fire truck, then ambulance, then police car. First throws when
        // none is active.
        return new[] { manager.fireTruck, manager.ambulance, manager.policeCar }.First(v => v.activeSelf);
    }

    static Transform Activity() =>
        LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(LevelsManager._instance.activityCounter);

    static void Show()
    {
        foreach (var o in Engine.objects.Where(o => o.transform.parent == null))
            Show(o.transform, "");
        // The first object in creation order carrying the camera controller. A missing controller
        // or target prints "-".
        var camera = Engine.objects.Select(o => o.GetComponent<EVP.VehicleCameraController>()).FirstOrDefault(c => c != null);
        Console.WriteLine($"levelno {PlayerPrefs.GetInt("levelno")}, totallevels {PlayerPrefs.GetInt("totallevels")}, time scale {Time.timeScale}, " +
            $"sound {SoundManager.instance.soundManagerAudioSource.clip?.name ?? "-"}, camera on {camera?.target?.name ?? "-"}");
    }

    static void Show(Transform t, string indent)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!t.gameObject.activeSelf)
            return;
        var text = t.GetComponent<Text>();
        var image = t.GetComponent<Image>();
        var bar = t.GetComponent<Scrollbar>();
        Console.WriteLine(indent + t.name + (text != null ? " \"" + text.text + "\"" : "") + (image != null ? " fill " + image.fillAmount : "")
            + (bar != null ? " value " + bar.value : "") + (t.GetComponent<Rigidbody>() != null ? " at " + t.position : ""));
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), indent + "  ");
    }
}
