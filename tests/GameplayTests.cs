/*
 * Plays the gameplay scene through typed commands and checks the results: each level's vehicle,
 * timer and camera setup, the objective typewriter, the countdown and fail, each vehicle's
 * activity, winning and level progress, panels and buttons, camera follow, traffic, characters and
 * sounds. Play stores the level number in preferences before loading scene 1, and Activity looks
 * the current level up by that same stored number. Run sends commands in order and returns
 * everything printed since the test began. Because of that, a count over its result also includes
 * lines from earlier steps in the same test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : SceneTest
{
    static GamePlaymanager Manager => GamePlaymanager._instance;
    static EVP.VehicleCameraController Camera => Manager.camera.GetComponent<EVP.VehicleCameraController>();
    static string TimerText => Find("Timer").GetComponent<Text>().text;
    /// <summary>
    /// The shared source on which every play method below sets its clip, volume and loop.
    /// </summary>
    static AudioSource Sound => SoundManager.instance.soundManagerAudioSource;

    /// <summary>
    /// The stored level number is 1-based while levels is indexed from 0, so level 2 reads
    /// levels[1]. The child index is the activity's position inside that level, and child 1 is the
    /// activity that follows the first one.
    /// </summary>
    static GameObject Activity(int index) => LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(index).gameObject;

    /// <summary>
    /// The level number must be stored before the load, because Load builds scene 1 and runs one
    /// frame in which the scene reads it.
    /// </summary>
    static void Play(int level)
    {
        PlayerPrefs.SetInt("levelno", level);
        Load(1);
    }

    // Plays a one-activity level to its end: the vehicle parks, or the police car rams five times.
    string Win(int level)
    {
        Play(level);
        Run("click skipObjective");
        // Levels above 6 are won by ramming five times, and every other level by parking once. The
        // 4 s wait lets the success sequence reach its panel.
        Run(Enumerable.Repeat(level > 6 ? "hit" : "park", level > 6 ? 5 : 1).ToArray());
        return Run("wait 4");
    }

    /// <summary>
    /// Each row gives the level, its vehicle's object name, the timer's starting minutes and
    /// seconds, and the camera's follow distance. The minutes also equal the level's activity
    /// limit, and only levels above 6 turn the siren on.
    /// </summary>
    [Theory]
    [InlineData(2, "FireTruck", 2, 60, 12f)]
    [InlineData(6, "Ambulance", 4, 30, 7f)]
    [InlineData(9, "PoliceCar", 3, 30, 6f)]
    public void LevelSetsUpItsVehicleTimerActivitiesAndCamera(int level, string vehicle, int minutes, int seconds, float distance)
    {
        Play(level);
        var car = Find(vehicle);
        var timer = Find("Timer").GetComponent<Timer>();
        Assert.True(car.activeSelf);
        Assert.Equal(Find("CharacterSpawnPoint" + level).transform.position, car.transform.position);
        Assert.True(Find("Level" + level).activeSelf);
        Assert.Equal((minutes, seconds), ((int)timer.minutes, (int)timer.seconds));
        Assert.Equal(minutes, LevelsManager._instance.ActivitiesLimit);
        Assert.Same(car.transform, Camera.target);
        Assert.Equal(distance, Camera.smoothFollowSettings.distance);
        Assert.Same(car, Find("MiniMap").GetComponent<bl_MiniMap>().m_Target);
        Assert.Equal(level > 6, Find("SirenSound").activeSelf);
    }

    [Fact]
    public void InstancesAreSetInAwakeAheadOfEveryStart()
    {
        // Building scene 1 by hand and calling only Awaken leaves every Start unrun, so finding
        // both singletons set shows that Awake assigns them.
        Engine.objects.Clear();
        SceneManager.builders[1]();
        Engine.Awaken();
        Assert.Same(Find("GamePlaymanager").GetComponent<GamePlaymanager>(), GamePlaymanager._instance);
        Assert.Same(Find("SoundManager").GetComponent<SoundManager>(), SoundManager.instance);
    }

    [Fact]
    public void ObjectiveTypesOneCharacterEveryTenthOfASecondThenSkipStartsTheTimer()
    {
        Play(1);
        // After one second the objective holds 11 characters: ten tenth-second steps plus the
        // character shown when typing begins.
        Run("wait 1");
        var text = Find("Objective").GetComponent<Text>().text;
        Assert.Equal("Ready to en", text);
        Assert.Equal("typewriter", Sound.clip.name);
        Assert.Equal(0.5f, Sound.volume);

        // Skipping hides the objective panel and starts the countdown, whose first tick already
        // shows 1:59.
        Run("click skipObjective");
        Assert.False(Find("ObjectivPanel").activeSelf);
        Assert.Equal("1:59", TimerText);
    }

    [Fact]
    public void TimerStepsMinutesAndFailsOnceAtZero()
    {
        Play(1);
        // Seconds are shown without zero padding. Fifty-nine more ticks after 1:59 give 1:0, the
        // next tick gives 0:59, and 59 more reach 0:0.
        Run("click skipObjective", "wait 59.5");
        Assert.Equal("1:0", TimerText);
        Run("wait 1");
        Assert.Equal("0:59", TimerText);
        var output = Run("wait 59");
        Assert.Equal("0:0", TimerText);
        Assert.True(Find("failPanel").activeSelf);
        // Only one line starting with fail appears, so reaching zero ends the countdown instead of
        // failing again on later ticks.
        Assert.Single(Regex.Matches(output, "^fail", RegexOptions.Multiline));

        // Whole minutes: 1:0 rolls over to 0:60 and fails at 0:0 after 61 ticks.
        Play(1);
        // Changing the fields before the skip click works because the countdown only starts on
        // that click.
        var timer = Find("Timer").GetComponent<Timer>();
        (timer.minutes, timer.seconds) = (1, 0);
        Run("click skipObjective", "wait 61.5");
        Assert.Equal("0:0", TimerText);
        Assert.True(Find("failPanel").activeSelf);
    }

    [Fact]
    public void FireTruckSpraysUntilTheFireIsOutThenMovesToTheNextFireAndWins()
    {
        Play(2);
        var truck = Find("FireTruck");
        // One park on level 2 starts firefighting. The truck turns kinematic with driving and
        // parking off, the looping water spray plays, and the camera follows the water pipe.
        Run("click skipObjective", "park");
        Assert.True(Manager.waterSpray.activeSelf && Manager.isfirefighting);
        Assert.True(truck.GetComponent<Rigidbody>().isKinematic);
        Assert.False(truck.GetComponent<RCC_CarControllerV3>().enabled || truck.GetComponent<FourWheelParking>().enabled);
        Assert.Equal(("waterspray", true), (Sound.clip.name, Sound.loop));
        Assert.Same(Manager.waterPipe.transform, Camera.target);

        var fire = Activity(0).transform;
        // The fire's second child turns on between 0.76 s and 0.82 s of spraying, and spraying
        // stops at the same moment.
        Run("wait 0.76");
        Assert.False(fire.GetChild(1).gameObject.activeSelf);
        Run("wait 0.06");
        Assert.True(fire.GetChild(1).gameObject.activeSelf);
        Assert.False(Manager.waterSpray.activeSelf || Manager.isfirefighting);

        // About a second later the fire is hidden and the next activity shows. Driving comes back
        // and the camera returns to the truck, and parking at that activity then wins.
        Run("wait 1");
        Assert.False(fire.gameObject.activeSelf);
        Assert.True(Activity(1).activeSelf);
        Assert.True(truck.GetComponent<FourWheelParking>().enabled && truck.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.False(truck.GetComponent<Rigidbody>().isKinematic);
        Assert.Same(truck.transform, Camera.target);

        Run("park", "wait 4");
        Assert.True(Find("successPanel").activeSelf);
    }

    [Fact]
    public void AmbulancePicksThePatientUpThenMovesOnAndWins()
    {
        Play(5);
        var ambulance = Find("Ambulance");
        // On level 5 a park picks the patient up. The ambulance stays kinematic until, a second
        // later, the next activity replaces the first.
        Run("click skipObjective", "park");
        Assert.True(Manager.pickPatient);
        Assert.Equal("pickup", Sound.clip.name);
        Assert.True(ambulance.GetComponent<Rigidbody>().isKinematic);

        Run("wait 1");
        Assert.True(Activity(1).activeSelf);
        Assert.False(Activity(0).activeSelf);
        Assert.False(ambulance.GetComponent<Rigidbody>().isKinematic);

        Run("park", "wait 4");
        Assert.True(Find("successPanel").activeSelf);
    }

    [Fact]
    public void FifthRamDestroysTheEnemyCar()
    {
        Play(8);
        var enemy = Activity(0);
        // Each ram takes 0.3 off a full bar, giving 0.7, 0.4 and 0.1. The fourth ram would give
        // -0.2, which Image.fillAmount clamps to 0. Rounding to two places keeps float error out
        // of the comparison.
        var fills = Enumerable.Range(0, 4).Select(_ => { Run("hit"); return System.Math.Round(enemy.transform.GetChild(0).GetChild(0).GetComponent<Image>().fillAmount, 2); }).ToArray();
        Assert.Equal(new[] { 0.7, 0.4, 0.1, 0 }, fills);
        Assert.True(enemy.activeSelf);

        // The fifth ram, on an empty bar, deactivates the car, hides it from the minimap and
        // spawns an explosion clone. The clone is gone 2 s later, when the next activity appears.
        Run("hit");
        Assert.False(enemy.activeSelf);
        Assert.False(enemy.GetComponent<bl_MiniMapItem>().enabled);
        Assert.NotNull(Find("Explosion(Clone)"));
        Run("wait 2");
        Assert.True(Activity(1).activeSelf);
        Assert.Null(Find("Explosion(Clone)"));
    }

    /// <summary>
    /// Rate-us shows after levels 1 and 4 but not after 7. totallevels keeps the larger of the new
    /// level and its old value: level 7 with 9 stored stays at 9, and level 1 with 0 becomes 2.
    /// </summary>
    [Theory]
    [InlineData(1, 0, true)]
    [InlineData(4, 0, true)]
    [InlineData(7, 9, false)]
    public void WinRaisesTheLevelOnceAndKeepsTheHighest(int level, int totalBefore, bool rateUs)
    {
        PlayerPrefs.SetInt("totallevels", totalBefore);
        var output = Win(level);
        var timer = TimerText;
        Assert.True(Find("successPanel").activeSelf);
        Assert.Equal(rateUs, Find("rateUsPanel").activeSelf);
        Assert.Equal(level + 1, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(System.Math.Max(level + 1, totalBefore), PlayerPrefs.GetInt("totallevels"));
        // Winning mutes the sound manager's first child audio source, shows a unity ad and leaves
        // Time.timeScale near zero.
        Assert.True(SoundManager.instance.transform.GetChild(0).GetComponent<AudioSource>().mute);
        Assert.Contains("ad: unity", output);
        Assert.Equal(0.000001f, Time.timeScale);

        // Running levelComplete again at normal speed must not raise the level a second time, and
        // the timer stays where the win stopped it.
        Time.timeScale = 1f;
        Manager.StartCoroutine("levelComplete");
        Run("wait 3");
        Assert.Equal(level + 1, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(timer, TimerText);
    }

    [Fact]
    public void FailShowsItsPanelOnceThenAdAndFrozenTime()
    {
        Play(1);
        Run("click skipObjective");
        // Two fail calls in a row still give one fail line and one ad.
        Manager.levelFail();
        Manager.levelFail();
        Assert.True(Find("failPanel").activeSelf);
        Assert.Equal("levelFail", Sound.clip.name);
        Assert.True(SoundManager.instance.transform.GetChild(0).GetComponent<AudioSource>().mute);
        // The chartboost ad and the frozen time arrive only after about 3 s: none by 2.9 s and
        // both by 3.1 s, with the timer held at 1:59 meanwhile.
        Assert.DoesNotContain("ad: chartboost", Run("wait 2.9"));
        Assert.Equal("1:59", TimerText);
        Assert.Equal(1f, Time.timeScale);
        var output = Run("wait 0.2");
        Assert.Single(Regex.Matches(output, "^fail", RegexOptions.Multiline));
        Assert.Single(Regex.Matches(output, "ad: chartboost"));
        Assert.Equal(0.000001f, Time.timeScale);
    }

    [Fact]
    public void PauseStopsTheTimerAndResumeStartsItAgain()
    {
        Play(1);
        // While paused for 5 s the timer keeps 1:59. After resume, one second at time scale 1
        // brings it to 1:58.
        Run("click skipObjective", "click pause", "wait 5");
        Assert.True(Find("pausePanel").activeSelf);
        Assert.Equal("1:59", TimerText);
        Run("click resume", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("1:58", TimerText);
    }

    [Fact]
    public void RestartsReplayTheSameLevelAndExitsReachTheMenu()
    {
        Play(3);
        Run("click skipObjective", "click pause", "click pauseRestart");
        Assert.Equal((1f, 3, true), (Time.timeScale, PlayerPrefs.GetInt("levelno"), Find("Level3").activeSelf));
        Manager.levelFail();
        Run("click levelFailRestart");
        Assert.True(Find("ObjectivPanel").activeSelf && Find("Level3").activeSelf);

        // Winning level 4 stores 5, yet the success restart replays level 4 with time back at 1,
        // as the pause and fail restarts do for level 3.
        Win(4);
        Run("click levelCompRestart");
        Assert.Equal((1f, 4, true), (Time.timeScale, PlayerPrefs.GetInt("levelno"), Find("Level4").activeSelf));

        // Both main-menu buttons reach the menu scene. Next opens level selection, where level 2's
        // lock is off once level 1 has been won.
        Run("click pause", "click pauseMainMenu");
        Assert.True(Find("MainMenuPanel").activeSelf);
        Win(1);
        Run("click levelEndMainMenu");
        Assert.True(Find("MainMenuPanel").activeSelf);
        Win(1);
        Run("click next");
        Assert.True(Find("LevelSelectionPanel").activeSelf);
        Assert.False(Find("2").transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void RateUsAndStoreButtons()
    {
        Win(1);
        var output = Run("click rateUS");
        Assert.Contains("open " + UserPreferences.rateUsLink, output);
        Assert.False(Find("rateUsPanel").activeSelf);
        Win(4);
        Run("click no");
        Assert.False(Find("rateUsPanel").activeSelf);

        // The button names come by reflection from GamePlayUI's public methods, so the count of 17
        // checks that set. The store-link count runs over all output since the test began, earlier
        // clicks included.
        var buttons = typeof(GamePlayUI).GetMethods().Select(m => m.Name).Where(n => n.Contains("promotion") || n.StartsWith("OnAd")).ToArray();
        output = Run(buttons.Select(b => "click " + b).ToArray());
        Assert.Equal(17, buttons.Length);
        Assert.Equal(18, Regex.Matches(output, "open https://play.google.com/store/apps/details\\?id=com\\.example").Count);
    }

    [Fact]
    public void CameraFollowsTheVehicleAtItsDistanceAndHeight()
    {
        Play(1);
        Run("wait 5");
        // After 5 s the camera sits 4 units above and 12 behind the truck, compared in printed
        // form. Its forward vector has z above 0.9 and a negative y, so it looks ahead and
        // slightly down.
        var offset = Manager.camera.transform.position - Find("FireTruck").transform.position;
        Assert.Equal(new Vector3(0, 4, -12).ToString(), offset.ToString());
        var look = Manager.camera.transform.rotation * Vector3.forward;
        Assert.True(look.z > 0.9f && look.y < 0);
    }

    [Fact]
    public void TrafficReleasesCarsEveryFiveSecondsAndTheNavigationCarLoops()
    {
        Play(1);
        var set = Find("TrafficSet1").transform;
        // Cars are released one per 5 s. At 5.1 s the set's first car is out and moving on its
        // spline while the second is not, and by 15.1 s the third car is out in both sets.
        Run("wait 5.1");
        Assert.True(set.GetChild(0).gameObject.activeSelf && set.GetChild(0).GetComponent<SWS.splineMove>().enabled);
        Assert.False(set.GetChild(1).gameObject.activeSelf);
        Run("wait 10");
        Assert.True(set.GetChild(2).gameObject.activeSelf && Find("TrafficSet2").transform.GetChild(2).gameObject.activeSelf);
        Assert.NotEqual(Quaternion.identity, set.GetChild(0).GetChild(0).rotation);

        var car = Find("NavigationCar").GetComponent<NavMeshTrafficAI>();
        // An index is recorded only when it differs from the last one, and the -1 default makes
        // the first index always recorded. The run 1, 2, 3, 4, 0, 1 shows five waypoints that wrap
        // back to 0.
        var visited = new List<int>();
        for (int frame = 0; frame < 1000; frame++, Engine.Frame(Program.Step))
            if (visited.LastOrDefault(-1) != car.nextWayPointIndex)
                visited.Add(car.nextWayPointIndex);
        Assert.Equal(new[] { 1, 2, 3, 4, 0, 1 }, visited.Take(6));

        var wheel = car.transform.GetChild(0);
        // With the agent and wheel rotation turned off, a trigger exit from a Traffic-tagged
        // collider turns both back on, and the wheel then turns within 0.1 s.
        car.GetComponent<NavMeshAgent>().enabled = false;
        wheel.GetComponent<SWSWheelRotation>().enabled = false;
        var other = new GameObject("Car") { tag = "Traffic" }.AddComponent<Collider>();
        car.gameObject.SendMessage("OnTriggerExit", other);
        Assert.True(car.GetComponent<NavMeshAgent>().enabled && wheel.GetComponent<SWSWheelRotation>().enabled);
        var turned = wheel.rotation;
        Run("wait 0.1");
        Assert.NotEqual(turned, wheel.rotation);
    }

    [Fact]
    public void CharactersRunAlongZAndShowTheirHealth()
    {
        Play(1);
        var start = Find("Pedestrian").transform.position.z;
        Run("wait 2");
        // The pedestrian covers 3 units along z in 2 s, checked to two decimal places.
        Assert.Equal(3f, Find("Pedestrian").transform.position.z - start, 2);

        var bar = new GameObject("HealthBar");
        bar.AddComponent<Image>();
        // 30 of 120 health fills a quarter of the bar: 30 / 120 = 0.25.
        bar.AddComponent<PlayerHealth>().showCurrentHealth(30, 120);
        Assert.Equal(0.25f, bar.GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void EachSoundCallPlaysItsClip()
    {
        Play(1);
        var sounds = SoundManager.instance;
        var calls = new (System.Action play, string clip)[]
        {
            (sounds.playHumanHitButtonSound, "humanHit"), (sounds.playHumenDeath, "humanDeath"), (sounds.playPickUpSound, "pickup"),
            (sounds.playLevelCompleteSound, "levelComplete"), (sounds.playLevelFailSound, "levelFail"),
            (sounds.playLevelParkingSound, "parkingComplete"), (sounds.playTypeWriter, "typewriter"), (sounds.playWaterSpraySound, "waterspray"),
        };
        foreach (var (play, clip) in calls)
        {
            // isPlaying is reset before each call, so each assertion sees that call start
            // playback. Only the typewriter plays at half volume.
            Sound.isPlaying = false;
            play();
            Assert.Equal((clip, true, clip == "typewriter" ? 0.5f : 1f), (Sound.clip.name, Sound.isPlaying, Sound.volume));
        }
        // Loop is still on after the last call, the water spray.
        Assert.True(Sound.loop);
        // The general button sound plays on its own audio source, not on the shared one.
        sounds.playGenralButtonSound();
        Assert.Equal("generalButtonClip", sounds.generalButtonAudioSource.clip.name);
    }

    [Fact]
    public void FireTruckLogsTheParkingSpotItEnters()
    {
        // One park on level 1 logs a single line that begins with Parking.
        Play(1);
        Assert.Single(Regex.Matches(Run("park"), "^Parking", RegexOptions.Multiline));
        Play(4);
        Assert.Single(Regex.Matches(Run("park"), "^Parking", RegexOptions.Multiline));
    }
}
