// The engine's part: builds the menu scene (index 0) and the gameplay scene (index 1) in code, objects in
// the order that the engine would load them, with the scripts of src/ wired as the scenes wire them.
// No scene files and no art: plain objects.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // The scene's screen script, whose public methods its buttons call.
    public static MonoBehaviour screen;

    public static void Register()
    {
        // Engine.LoadScene calls builders[index], so these indices are the scene numbers that
        // SceneManager.LoadScene takes.
        SceneManager.builders[0] = Menu;
        SceneManager.builders[1] = Gameplay;
    }

    /// <summary>
    /// The GameObject constructor already adds the object to Engine.objects. A child starts at its
    /// parent's position, but it does not follow the parent later. Creating an object calls no
    /// Awake; an inactive one waits for a later SetActive(true).
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            o.transform.SetParent(parent.transform);
            o.transform.position = parent.transform.position;
        }
        if (!active)
            o.SetActive(false);
        return o;
    }

    static void Sound()
    {
        var sound = Make("SoundManager").AddComponent<SoundManager>();
        // The child source is added before the two on the manager's own object, so a
        // GetComponent<AudioSource> on that object finds soundManagerAudioSource.
        Make("Music", sound.gameObject).AddComponent<AudioSource>();
        sound.soundManagerAudioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.generalButtonAudioSource = sound.gameObject.AddComponent<AudioSource>();
        // Every public AudioClip field gets a clip named after the field, which is the name
        // Program's show command prints for the playing clip.
        foreach (var field in typeof(SoundManager).GetFields())
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(sound, new AudioClip { name = field.Name });
    }

    // Every scene has the sound manager, then a canvas holding the scene's screen script.
    static T Screen<T>() where T : MonoBehaviour, new()
    {
        // The sound manager is made before the canvas, so its scripts sit earlier in
        // Engine.objects and get Awake, Start and Update first each frame.
        Sound();
        var script = Make("Canvas").AddComponent<T>();
        screen = script;
        return script;
    }

    static void Menu()
    {
        var menu = Screen<MainMenuManager>();
        var canvas = menu.gameObject;
        menu.mainMenuPanel = Make("MainMenuPanel", canvas);
        menu.levelSelectionPanel = Make("LevelSelectionPanel", canvas, false);
        menu.lockImgs = new GameObject[10];
        // Ten level buttons named "1" to "10" each hold a "Lock" child. lockImgs[i] is the lock of
        // level i + 1.
        for (int i = 0; i < 10; i++)
            menu.lockImgs[i] = Make("Lock", Make((i + 1).ToString(), menu.levelSelectionPanel));
        menu.garagePanel = Make("GaragePanel", canvas, false);
        // totalVehicles matches the three items here, in the order fire truck, ambulance, police
        // car.
        menu.items = new[] { Make("FireTruck", menu.garagePanel), Make("Ambulance", menu.garagePanel), Make("PoliceCar", menu.garagePanel) };
        menu.scrollValue = Make("Scrollbar", menu.garagePanel);
        // scrollValue holds the object itself. The Scrollbar on it is what show prints as "value".
        menu.scrollValue.AddComponent<Scrollbar>();
        menu.exitPanel = Make("ExitPanel", canvas, false);
        menu.loading = Make("Loading", canvas, false);
        menu.totalVehicles = 3;
    }

    static void Gameplay()
    {
        var ui = Screen<GamePlayUI>();
        var canvas = ui.gameObject;
        ui.pauseBtn = Make("PauseBtn", canvas);
        ui.objectivPanel = Make("ObjectivPanel", canvas);
        var objective = Make("Objective", ui.objectivPanel);
        objective.AddComponent<Text>();
        objective.AddComponent<UITextTypeWriter>();
        ui.timer = Make("Timer", canvas, false);
        // The timer object carries both the Timer script and the Text it writes to. It stays
        // inactive until something activates it.
        ui.timer.AddComponent<Timer>().timerTxt = ui.timer.AddComponent<Text>();
        foreach (var panel in new[] { "successPanel", "failPanel", "timesUpPanel", "pausePanel", "playercarPanel", "playerCharacterPanel", "rateUsPanel", "parkingProgress" })
            typeof(GamePlayUI).GetField(panel).SetValue(ui, Make(panel, canvas, false));

        var manager = Make("GamePlaymanager").AddComponent<GamePlaymanager>();
        // Vehicle() makes an inactive object with a Rigidbody, the car controller and
        // FourWheelParking. Only the fire truck is tagged and gets PlayerActivities.
        manager.fireTruck = Vehicle("FireTruck", "firetruck");
        manager.fireTruck.AddComponent<PlayerActivities>();
        manager.ambulance = Vehicle("Ambulance", "Untagged");
        // The police car is built without Vehicle(): it has no Rigidbody, car controller or
        // parking script.
        manager.policeCar = Make("PoliceCar", null, false);
        var police = manager.policeCar.AddComponent<PoliceCarActivity>();
        police.hitparticle = Make("HitParticle", null, false);
        police.explosion = Make("Explosion", null, false);
        manager.waterSpray = Make("WaterSpray", null, false);
        manager.waterPipe = Make("WaterPipe");
        manager.camera = Make("Camera");
        manager.camera.AddComponent<EVP.VehicleCameraController>();
        manager.minimapTarget = Make("MiniMap");
        manager.minimapTarget.AddComponent<bl_MiniMap>();
        manager.sirensound = Make("SirenSound", null, false);

        var levels = Make("LevelsManager").AddComponent<LevelsManager>();
        levels.characterSpawnPoint = new GameObject[10];
        // Index l is level l + 1, which matches Program reading levels[levelno - 1].
        levels.levels = new GameObject[10];
        // Activity counts per level. Levels 1 to 3 are fires, 4 to 6 patients and 7 to 10 enemy
        // cars, so level 6 (l = 5) gets four patients.
        int[] activities = { 1, 2, 3, 1, 2, 4, 1, 2, 3, 4 };
        for (int l = 0; l < 10; l++)
        {
            levels.characterSpawnPoint[l] = Make("CharacterSpawnPoint" + (l + 1), levels.gameObject);
            // Levels are 100 apart along x, and activity a sits at z = 50(a + 1). Level 3's second
            // fire is therefore at (200, 0, 100).
            levels.characterSpawnPoint[l].transform.position = new Vector3(100 * l, 0, 0);
            levels.levels[l] = Make("Level" + (l + 1), levels.gameObject, false);
            for (int a = 0; a < activities[l]; a++)
            {
                // Only each level's first activity starts active. Enemy cars are tagged
                // "enemyvehicle", and the rest stay untagged.
                var activity = Make((l < 3 ? "Fire" : l < 6 ? "Patient" : "EnemyCar") + (a + 1), levels.levels[l], a == 0, l < 6 ? "Untagged" : "enemyvehicle");
                activity.transform.position = new Vector3(100 * l, 0, 50 * (a + 1));
                if (l < 3)
                {
                    // The flames sit under a "Fire" child. The start size is written through
                    // MainModule onto the particle system, and an inactive "out" child sits beside
                    // them.
                    var flames = Make("Flames", Make("Fire", activity)).AddComponent<ParticleSystem>().main;
                    flames.startSize = 2;
                    Make("out", activity, false);
                }
                else if (l < 6)
                    Make("Patient", activity);
                else
                {
                    activity.AddComponent<bl_MiniMapItem>();
                    // The HealthBar's Fill image carries the fillAmount that show prints.
                    Make("Fill", Make("HealthBar", activity)).AddComponent<Image>();
                }
                if (l < 6)
                    Make("Parking", activity, true, "parking").AddComponent<Collider>();
            }
        }

        var traffic = Make("TrafficManager").AddComponent<TrafficManager>();
        traffic.trafficSet = new Transform[2];
        // Two traffic sets of three inactive cars each. Every car's spline mover is disabled and
        // it has two plain wheels.
        for (int s = 0; s < 2; s++)
        {
            traffic.trafficSet[s] = Make("TrafficSet" + (s + 1), traffic.gameObject).transform;
            for (int c = 0; c < 3; c++)
            {
                var car = Make("Car" + (c + 1), traffic.trafficSet[s].gameObject, false);
                car.AddComponent<SWS.splineMove>().enabled = false;
                Make("Wheel", car);
                Make("Wheel", car);
            }
        }
        // This car starts active and is tagged "Traffic". Its agent moves it at 10 units per
        // second, and both of its wheels carry a rotation script.
        var navigationCar = Make("NavigationCar", null, true, "Traffic");
        navigationCar.AddComponent<NavMeshAgent>().speed = 10;
        Make("Wheel", navigationCar).AddComponent<SWSWheelRotation>();
        Make("Wheel", navigationCar).AddComponent<SWSWheelRotation>();
        var ai = navigationCar.AddComponent<NavMeshTrafficAI>();
        ai.wpp = Make("Waypoints");
        ai.waypoints = new GameObject[4];
        for (int w = 0; w < 4; w++)
            Make("Waypoint" + (w + 1), ai.wpp).transform.position = new Vector3(w % 3 == 0 ? 0 : 40, 0, w < 2 ? 0 : 40);

        var pedestrian = Make("Pedestrian");
        // The Animator here sends OnAnimatorMove to the object's scripts each frame, so
        // RootMotionScript runs with Running already at 1.5.
        pedestrian.AddComponent<Animator>().SetFloat("Running", 1.5f);
        pedestrian.AddComponent<RootMotionScript>();
    }

    static GameObject Vehicle(string name, string tag)
    {
        // Every vehicle starts inactive.
        var vehicle = Make(name, null, false, tag);
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<RCC_CarControllerV3>();
        vehicle.AddComponent<FourWheelParking>();
        return vehicle;
    }
}
