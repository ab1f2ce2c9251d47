/*
 * Runs the gameplay scene's on-screen buttons and panels and gives other scripts a static handle
 * to them. GamePlaymanager and LevelsManager reach the panels and the timer through _instance. The
 * pause button almost stops scaled time. Resume sets it back to 1, and each button that changes
 * scene does too before loading. Scene 1 replays a level and scene 0 is the menu. Progress lives
 * in PlayerPrefs under "levelno", so the restart buttons decide which level comes back by
 * adjusting that key before loading. The remaining buttons play a click and open a store page or a
 * link held in UserPreferences.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayUI : MonoBehaviour {
    /******************************** Global Variables ******************************/
    public static GamePlayUI _instance;
    public GameObject pauseBtn;
    /// <summary>
    /// Holds a Timer component. LevelsManager.loadLevel writes its minutes and seconds, and
    /// GamePlaymanager calls CancelInvoke on it when a level ends, so it has to stay on this
    /// object.
    /// </summary>
    public GameObject timer;
    /// <summary>
    /// GamePlaymanager.levelComplete treats the active state of this panel as a done-once flag, so
    /// a second completion call does nothing once it is showing.
    /// </summary>
    public GameObject successPanel;
    /// <summary>
    /// Serves as a once-only flag for levelFail. levelEndDelay also reads it to choose which ad to
    /// show after a level ends.
    /// </summary>
    public GameObject failPanel;
    public GameObject timesUpPanel;
    public GameObject pausePanel;
    public GameObject playercarPanel;
    public GameObject playerCharacterPanel;
    /// <summary>
    /// Hidden by skipObjective, which also shows the timer.
    /// </summary>
    public GameObject objectivPanel;
    /// <summary>
    /// GamePlaymanager.levelComplete shows this panel after levels 1 and 4, and rateUS or no hides
    /// it again.
    /// </summary>
    public GameObject rateUsPanel;
    public GameObject parkingProgress;
    /********************************************************************************/
    //Awake can be used to initialize any variables or game state before the game starts.
    void Awake()
    {
        // Set in Awake because LevelsManager.Start reads the timer through this reference in
        // loadLevel, and every Awake runs before any Start.
        _instance = this; 

    }

    // Use this for initialization
    void Start()
    {
        // Undoes the mute that levelFail and levelComplete put on the first child AudioSource of
        // SoundManager, so the audio plays again when this scene loads afresh.
        SoundManager.instance.gameObject.transform.GetChild(0).GetComponent<AudioSource>().mute = false;
    }

    // Update is called once per frame
    void Update () {
		
	}

    /******************************** Pause Btn ******************************/
    public void pause()
    {
        // The button sound is skipped when no SoundManager exists; the rest of the handler still
        // runs.
        if (SoundManager.instance != null)
           SoundManager.instance.playGenralButtonSound();
        // Show Ad
        AdsNetwork.ShowNonIncentiveAd("chartboost", true, false, true, true, true);
        // A tiny positive scale rather than 0 slows physics and scaled timers to a near
        // standstill. Every handler that leaves the pause panel must set it back to 1.
        Time.timeScale = 0.000001f;
        // The pause panel is the only thing that leads out of this near-frozen state, through
        // resume, pauseRestart or pauseMainMenu.
        pausePanel.SetActive(true);

    }

    /******************************** Resume Btn ******************************/
    public void resume()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        // Restores normal speed before the panel hides, which undoes the 0.000001 that pause set.
        Time.timeScale = 1f;
        pausePanel.SetActive(false);

    }
    /******************************** Restart Btn ******************************/
    public void pauseRestart()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        AdsNetwork.ShowNonIncentiveAd("startapp", true, false, true, true, true);
        // Time scale is reset before loading because it is global and carries over into the new
        // scene.
        Time.timeScale = 1f;
        // Reloads the gameplay scene with "levelno" unchanged, so the same level plays again.
        SceneManager.LoadScene(1);


    }

    /******************************** Main Menu Btn ******************************/
    public void pauseMainMenu()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        // Show Ad
        AdsNetwork.ShowNonIncentiveAd("adcolony", true, false, true, true, true);
        // Without this reset the menu would open with time almost stopped, left over from pause.
        Time.timeScale = 1f;

        SceneManager.LoadScene(0);
    }
    /******************************** Level End Main Menu Btn ******************************/
    public void levelEndMainMenu()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        // Show Ad
        AdsNetwork.ShowNonIncentiveAd("adcolony", true, false, true, true, true);
        // Follows the same steps as pauseMainMenu. Here the near-zero scale being undone was set
        // by GamePlaymanager.levelEndDelay.
        Time.timeScale = 1f;

        SceneManager.LoadScene(0);
    }
    /******************************** Level Complete Restart Btn ******************************/
    public void levelCompRestart()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        // Show Ad
        AdsNetwork.ShowNonIncentiveAd("startapp", true, false, true, true, true);
        Time.timeScale = 1f;
        // levelComplete has already added 1 to "levelno". Taking 1 away replays the level just
        // finished: after clearing level 3 the key holds 4, this sets it to 3, and scene 1 loads
        // level 3. "totallevels" keeps its raised value.
        int levelno = PlayerPrefs.GetInt("levelno");
        levelno -= 1;
        PlayerPrefs.SetInt("levelno", levelno);


        SceneManager.LoadScene(1);
    }
    /******************************** Level Fail Restart Btn ******************************/
    public void levelFailRestart()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        // Show Ad
        AdsNetwork.ShowNonIncentiveAd("startapp", true, false, true, true, true);
        Time.timeScale = 1f;
        // After a failure "levelno" was never raised, so reloading scene 1 repeats the failed
        // level as it is.
        SceneManager.LoadScene(1);
    }

    /******************************** Next Btn ******************************/
    public void next()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        // Show Ad
        AdsNetwork.ShowNonIncentiveAd("admob", true, true, true, true, true);
        Time.timeScale = 1f;
        // Stores 1 under "levelselection" before going to scene 0. "levelno" has already moved on
        // to the next level through levelComplete.
        PlayerPrefs.SetInt("levelselection", 1);
        SceneManager.LoadScene(0);
    }
    /******************************** Skip Objective Btn ******************************/
    public void skipObjective()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        // Turns the objective panel off and the timer object on in one step.
        objectivPanel.SetActive(false);
        timer.SetActive(true);
    }
    /******************************** RateUs Yes Btn ******************************/
    public void rateUS()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        // Opens the link and closes the panel. Unlike no, it does not write any preference.
        Application.OpenURL(UserPreferences.rateUsLink);
        rateUsPanel.SetActive(false);
    }

    /******************************** no  Btn ******************************/
    public void no()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        // Only hides the panel, so it shows again the next time level 1 or 4 is completed.
        rateUsPanel.SetActive(false);
    }

    /*************************** Store Buttons ***************************/

    public void promotionImpossibleTracks()
    {
        // Each store button plays the click and opens a fixed store page. None of them change time
        // scale, panels or preferences.
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.impossible.tracks.car.stunts");
    }

    public void promotionUSTruck()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.usa.truck.driver.simulator3d");

    }

    public void promotionPoliceHorse()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.mounted.police.horse.chase.crime.city");
    }

    public void promotionCoastGuardBeachRescue()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.Coast.Lifeguard.Beach.Rescue");
    }
    public void promotionWaterSurfer()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.water.surfer.car.race");
    }
    public void promotionMonsterHero()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.Incredible.Monster.Hero.Future.War");
    }
    public void promotionSuperSpider()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.Super.Spider.Strange.Hero");
    }

      /*************************** Second Store Buttons ***************************/

    public void s_promotionImpossibleTracks()
    {
        // The second set of store buttons works the same way as the first, with different fixed
        // pages.
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.extreme.impossible.car.stunts.drive3d");
    }

    public void s_promotionUSTruck()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.offroad.cargo.truck.driving.transport");

    }
   
    public void s_promotionCoastGuardBeachRescue()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.beach.life.guard.rescue.duty");
    }
    public void s_promotionBottleShooter()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bottle.shooter.expert.shooting.range");
    }
    public void s_promotionMonsterHero()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.Monster.Hero.City.Battle");
    }
    public void s_promotionZombieKiller()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.walking.death.zombie");
    }
    
    /// <summary>
    /// OnAd1 to OnAd4 open links held in UserPreferences rather than fixed strings, so what they
    /// open depends on those values.
    /// </summary>
    public void OnAd1()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL(UserPreferences.ad1Link);
    }

    public void OnAd2()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL(UserPreferences.ad2Link);
    }
    public void OnAd3()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL(UserPreferences.ad3Link);
    }

    public void OnAd4()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL(UserPreferences.ad4Link);
    }
}
