/*
 * Judges whether a level is won or lost and moves a level from one activity to the next.
 * LevelsManager.Update starts checkNextActivityForLevelComplete when a fire goes out. That
 * coroutine counts the activity, then either hands off to levelComplete or shows the next activity
 * and gives control back to the vehicle. levelComplete and levelFail share a path: each stops the
 * timer, mutes the audio, shows its panel and then calls levelEndDelay, which shows an ad and
 * nearly freezes time. Progress is saved in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlaymanager : MonoBehaviour {


    /******************************** Global Variables ******************************/
    public static GamePlaymanager _instance;
    public GameObject fireTruck;
    public GameObject ambulance;
    public GameObject policeCar;
    public GameObject waterSpray;
    /// <summary>
    /// LevelsManager.Update aims this at the fire and makes it the camera target while a fire is
    /// being put out. The next-activity step gives the camera back to the vehicle.
    /// </summary>
    public GameObject waterPipe;
    public GameObject camera;
    public GameObject minimapTarget;
    public GameObject sirensound;
    /// <summary>
    /// LevelsManager.Update shrinks the fire only while this is true and sets it back to false once
    /// the fire is out, which makes the finishing block run once for each fire.
    /// </summary>
    public bool isfirefighting;
    public bool pickPatient;
    /********************************************************************************/
    // Use this for initialization
    void Awake () {
        // Set in Awake, ahead of any Start that reads it, such as LevelsManager's.
        _instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /******************************** Level Fail ******************************/
    public void levelFail()
    {
      
        // The active state of the panel keeps repeated fail calls from playing the sound again or
        // scheduling a second levelEndDelay.
        if (!GamePlayUI._instance.failPanel.activeSelf)
        {
            Debug.Log("fail");
            SoundManager.instance.playLevelFailSound();
            SoundManager.instance.gameObject.transform.GetChild(0).GetComponent<AudioSource>().mute = true;
            // Stops the timer's scheduled calls, so it cannot go on to report time running out
            // after the level has ended.
            GamePlayUI._instance.timer.GetComponent<Timer>().CancelInvoke();
            GamePlayUI._instance.failPanel.SetActive(true);
            // Runs on scaled time; here the scale is still 1, so the panel shows for 3 seconds
            // before the ad and the freeze.
            Invoke("levelEndDelay", 3f);
        }

    }
    /******************************** Level Complete ******************************/

    IEnumerator levelComplete()
    {
        yield return new WaitForSeconds(2f);
        // Reads "levelno" before the increment below, so the rate panel follows the clearing of
        // level 1 or level 4.
        if (PlayerPrefs.GetInt("levelno") == 1 || PlayerPrefs.GetInt("levelno") == 4)
        {
            GamePlayUI._instance.rateUsPanel.SetActive(true);
        }
        if (!GamePlayUI._instance.successPanel.activeSelf)
        {
            Debug.Log("complete");

            GamePlayUI._instance.timer.GetComponent<Timer>().CancelInvoke();
            SoundManager.instance.gameObject.transform.GetChild(0).GetComponent<AudioSource>().mute = true;
            GamePlayUI._instance.successPanel.SetActive(true);
            // Moves progress on by one and raises "totallevels" as a high-water mark. For example,
            // clearing level 3 with totallevels at 3 stores levelno 4 and totallevels 4; replaying
            // level 1 later stores levelno 2 and leaves totallevels as it was.
            int levelno = PlayerPrefs.GetInt("levelno");
            levelno += 1;
            PlayerPrefs.SetInt("levelno", levelno);
            int totalLevels = PlayerPrefs.GetInt("totallevels");
            if (totalLevels < levelno)
            {
                totalLevels = levelno;
                PlayerPrefs.SetInt("totallevels", totalLevels);
            }
            // With zero delay the ad and freeze follow the success panel with no wait.
            Invoke("levelEndDelay", 0f);
        }

    }
    /******************************** Level End Delay ******************************/
    void levelEndDelay()
    {
        if (GamePlayUI._instance.failPanel.activeSelf)
        {
            AdsNetwork.ShowNonIncentiveAd("chartboost", true, false, true, true, true);
        }
        else
        {
            AdsNetwork.ShowNonIncentiveAd("unity", true, true, true, true, true);
        }
        // Leaves time almost stopped; only the scene-changing buttons in GamePlayUI set it back to
        // 1.
        Time.timeScale = 0.000001f;
    }
    /******************************** Check Next Activity To Complete A Level ******************************/
    IEnumerator checkNextActivityForLevelComplete()
    {
        yield return new WaitForSeconds(1f);
        // The counter starts at the first activity's index. For a level with ActivitiesLimit 2,
        // the first finish makes it 1 and the level goes on; the second makes it 2, which matches,
        // and the level is complete.
        LevelsManager._instance.activityCounter++;
        if (LevelsManager._instance.ActivitiesLimit == LevelsManager._instance.activityCounter)
        {
           
            SoundManager.instance.playLevelCompleteSound();
            // Started by its name as a string, so renaming levelComplete would break this without
            // any compile error.
            StartCoroutine("levelComplete");
        }
        else
        {
            // Hides the activity just finished, at index counter − 1, and shows the one now at
            // counter, both children of the current level's object.
            LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno")-1].transform.GetChild(LevelsManager._instance.activityCounter - 1).gameObject.SetActive(false);
            LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno")-1].transform.GetChild(LevelsManager._instance.activityCounter).gameObject.SetActive(true);

            if (fireTruck.activeSelf)
            {
                // Hands control back to the truck, whose parking script, physics and controller
                // are enabled here, and gives it a new fire particle for the activity now showing.
                // Without setCurrentParticle, LevelsManager.Update would keep shrinking the fire
                // that is already out.
                fireTruck.GetComponent<FourWheelParking>().enabled = true;
                fireTruck.GetComponent<Rigidbody>().isKinematic = false;
                fireTruck.GetComponent<RCC_CarControllerV3>().enabled = true;
                LevelsManager._instance.setCurrentParticle();
                camera.GetComponent<EVP.VehicleCameraController>().target = fireTruck.transform;
            }
            else if (ambulance.activeSelf)
            {
                ambulance.GetComponent<FourWheelParking>().enabled = true;
                ambulance.GetComponent<Rigidbody>().isKinematic = false;
                ambulance.GetComponent<RCC_CarControllerV3>().enabled = true;
                camera.GetComponent<EVP.VehicleCameraController>().target = ambulance.transform;
            }
            else if (policeCar.activeSelf)
            {
   
            }
        }
        
    }
}
