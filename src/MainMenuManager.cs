/*
 * Drives the main menu scene: it switches between the main, garage, level selection and exit
 * panels, records the chosen level in PlayerPrefs and loads the gameplay scene. UI buttons call
 * the public methods, and each public method first plays the shared click sound through
 * SoundManager.instance when one exists. Level progress flows through PlayerPrefs: "totallevels"
 * decides how many lock images Start hides, currentLevelNo writes "levelno", and Next reads it
 * before loading scene 1. The garage steps a Scrollbar between three fixed positions and derives
 * vCounter from it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;


public class MainMenuManager : MonoBehaviour
{

    public GameObject[] items;
    /// <summary>
    /// One lock overlay per level in order: lockImgs[i] covers level i + 1, and unlockLevels hides
    /// the first entries.
    /// </summary>
    public GameObject[] lockImgs;

    public GameObject garagePanel;
    public GameObject mainMenuPanel;
    public GameObject levelSelectionPanel;
    public GameObject exitPanel;
    /// <summary>
    /// Index of the vehicle shown in the garage, recomputed from the scrollbar by nextItem and
    /// previousItem; selectItem only logs it.
    /// </summary>
    public int vCounter;
    public int totalVehicles;

    /// <summary>
    /// Object carrying the garage Scrollbar; every read and write goes through
    /// GetComponent&lt;Scrollbar&gt;() on it.
    /// </summary>
    public GameObject scrollValue;

    public GameObject loading;
    private static Dictionary<string, int> dp;

    // Use this for initialization
    void Start()
    {

        // Caps the stored unlock count at 10 before unlockLevels reads it, so its loop touches at
        // most ten lock images.
        if (PlayerPrefs.GetInt("totallevels", 0) >= 10)
        {
            PlayerPrefs.SetInt("totallevels", 10);
        }


        // One-shot flag: when it is 1 the menu opens straight on level selection, and clearing it
        // at once means the next load of this scene opens on the main panel again.
        if (PlayerPrefs.GetInt("levelselection") == 1)
        {
            levelSelectionPanel.SetActive(true);
            mainMenuPanel.SetActive(false);
            PlayerPrefs.SetInt("levelselection", 0);


        }

        // Puts the garage on its first stop each time the scene starts; vCounter keeps its
        // inspector value until the first next or previous tap.
        scrollValue.GetComponent<Scrollbar>().value = 0;

        unlockLevels();

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {

            // The check keeps repeated Escape presses from showing another ad while the exit panel
            // is already open; no() is what hides the panel again.
            if (!exitPanel.activeSelf)
            {
                exitPanel.SetActive(true);
                AdsNetwork.ShowNonIncentiveAd("adcolony", true, true, true, true, true);
                Debug.Log("unityad");
            }
        }
    }

    // Play button for Tap to play
    public void play()
    {

        levelSelectionPanel.SetActive(true);
        mainMenuPanel.SetActive(false);


        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();

        // Shows an ad each time level selection is opened from the main menu; the flags passed are
        // read by AdsNetwork, not here.
        AdsNetwork.ShowNonIncentiveAd("admob", true, true, true, true, true);


    }

    public void moreAps()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        // The address lives in UserPreferences, so changing the link needs no edit in this class.
        Application.OpenURL(UserPreferences.moreAppsLink);
    }

    public void restore()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Debug.Log("restore");
    }

    public void removeAds()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Debug.Log("removeAds");  
    }

    public void rateUS()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL(UserPreferences.rateUsLink);
    }


    public void goToItems()
    {
        garagePanel.SetActive(true);
        mainMenuPanel.SetActive(false);

        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
    }

    public void backItemSelection()
    {
        mainMenuPanel.SetActive(true);
        garagePanel.SetActive(false);

        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
    }


    public void selectItem()
    {
        Debug.Log("Selected vehicle number is: " + vCounter);
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
    }

    /// <summary>
    /// Hides the lock image of the first N levels, where N comes from "totallevels". With nothing
    /// stored, as on a fresh install, level 1 is open; with 3, lockImgs[0] to lockImgs[2] are hidden.
    /// </summary>
    private void unlockLevels()
    {

        // A stored 0 runs no iterations and leaves every lock image visible.
        int lockedLevels = PlayerPrefs.GetInt("totallevels", 1);
        for (int i = 0; i < lockedLevels; i++)
        {
            lockImgs[i].SetActive(false);

        }


    }


    // Method which set the current level number
    public void currentLevelNo(GameObject button)
    {

        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        // The clicked button's GameObject name picks the level, so level buttons must be named
        // exactly "1" to "10"; any other name leaves "levelno" as it was, though the click sound
        // still plays.
        switch (button.name)
        {

            case "1":
                PlayerPrefs.SetInt("levelno", 1);
                break;

            case "2":
                PlayerPrefs.SetInt("levelno", 2);
                break;


            case "3":

                PlayerPrefs.SetInt("levelno", 3);
                break;

            case "4":
                PlayerPrefs.SetInt("levelno", 4);
                break;


            case "5":
                PlayerPrefs.SetInt("levelno", 5);
                break;


            case "6":
                PlayerPrefs.SetInt("levelno", 6);

                break;


            case "7":
                PlayerPrefs.SetInt("levelno", 7);
                break;


            case "8":
                PlayerPrefs.SetInt("levelno", 8);
                break;


            case "9":
                PlayerPrefs.SetInt("levelno", 9);
                break;

            case "10":
                PlayerPrefs.SetInt("levelno", 10);
                break;


        }

    

    }

    //Next button choice of user how he want to play
    public void Next()
    {
        AdsNetwork.ShowNonIncentiveAd("unity", true, false, true, true, true);
        // "levelno" persists in PlayerPrefs between sessions, so without a tap in this session the
        // last chosen level loads; only an unset or zero value falls back to level 1.
        if (PlayerPrefs.GetInt("levelno") == 0)
        {
            PlayerPrefs.SetInt("levelno", 1);
        }
        else
        {
            PlayerPrefs.SetInt("levelno", PlayerPrefs.GetInt("levelno"));
        }


        levelSelectionPanel.SetActive(false);



        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        loading.SetActive(true);
        // The gameplay scene is build index 1 in the build settings; the loading object is
        // switched on before this synchronous load starts.
        SceneManager.LoadScene(1);

    }

    //Back button function
    public void backLevelSelection()
    {
        mainMenuPanel.SetActive(true);
        levelSelectionPanel.SetActive(false);

        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
    }


    /// <summary>
    /// The garage scroll has three stops. Values below 0.5 move to 0.5 and values from 0.5 move to 1,
    /// so 0 goes to 0.5 and then to 1. At 1 nothing changes. vCounter follows the vehicle shown.
    /// </summary>
    public void nextItem()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();

        // A scrollbar dragged by hand can hold any value from 0 to 1; these ranges move it to the
        // next stop above, for example 0.3 to 0.5 and 0.7 to 1.
        if (scrollValue.GetComponent<Scrollbar>().value >= 0 && scrollValue.GetComponent<Scrollbar>().value < 1)
        {
            if (scrollValue.GetComponent<Scrollbar>().value < 0.5f)
            {
                scrollValue.GetComponent<Scrollbar>().value = 0.5f;
            }
            else if (scrollValue.GetComponent<Scrollbar>().value >= 0.5f)
            {
                scrollValue.GetComponent<Scrollbar>().value = 1;
            }
        }
        // Truncating cast: with totalVehicles 3, stops 0, 0.5 and 1 give 0, 1 and 2; with 4, 0.5 ×
        // 3 = 1.5 truncates to 1 and 1 × 3 gives 3.
        vCounter = (int)(scrollValue.GetComponent<Scrollbar>().value * (totalVehicles - 1));



    }

    /// <summary>
    /// The mirror of nextItem: values above 0.5 move to 0.5, others move to 0, and at 0 nothing
    /// changes. vCounter follows the vehicle shown.
    /// </summary>
    public void previousItem()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();

        Debug.Log(scrollValue.GetComponent<Scrollbar>().value);
        // Same snapping in reverse: a dragged value moves to the stop below it, for example 0.7 to
        // 0.5 and 0.3 to 0.
        if (scrollValue.GetComponent<Scrollbar>().value > 0)
        {

            if (scrollValue.GetComponent<Scrollbar>().value <= 0.5f)
            {
                scrollValue.GetComponent<Scrollbar>().value = 0;
            }
            else if (scrollValue.GetComponent<Scrollbar>().value > 0.5f)
            {
                scrollValue.GetComponent<Scrollbar>().value = 0.5f;
            }
        }
        vCounter = (int)(scrollValue.GetComponent<Scrollbar>().value * (totalVehicles - 1));


    }

    public void yes()
    {

        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        // Application.Quit closes a built player and has no effect in the editor.
        Application.Quit();


    }

    public void no()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        exitPanel.SetActive(false);



    }

    /// <summary>
    /// Each promotion method below plays the click and hands a fixed store page address for another
    /// app to the system through Application.OpenURL.
    /// </summary>
    public void promotionImpossibleTracks()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.impossible.tracks.car.stunts");
    }

    public void promotionUSTruck()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.usa.truck.driver.simulator3d");
    }

    public void promotionPoliceHorse()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.mounted.police.horse.chase.crime.city");
    }

    public void promotionCoastGuardBeachRescue()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.Coast.Lifeguard.Beach.Rescue");
    }

    public void promotionWaterSurfer()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.water.surfer.car.race");
    }

    public void promotionStormRacing()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.city.street.stormracing");
    }

    public void promotionMonsterHero()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.Incredible.Monster.Hero.Future.War");
    }

    public void promotionSuperSpider()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.Super.Spider.Strange.Hero");
    }

    public void promotionArmyBus()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.offroad.uphill.bus.soldier.duty");
    }

    public void promotionArmyHeli()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.playGenralButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.helicopter.gunship.strike");
    }

    /// <summary>
    /// OnAd1 to OnAd4 do the same with addresses read from UserPreferences at click time.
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
