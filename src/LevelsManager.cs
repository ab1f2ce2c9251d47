/*
 * Builds the current level from "levelno" and follows fire-fighting progress. Start calls
 * loadLevel, which sets the activity count and the timer, places the vehicle and shows the level
 * object. Start then activates the vehicle that matches the level band, points the camera and
 * minimap at it and sets the follow distance. Every frame while the fire truck is active, Update
 * shrinks the current fire's particle size. Once it drops below zero, Update hands off to
 * GamePlaymanager's next-activity coroutine, which advances activityCounter and calls
 * setCurrentParticle again.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour {
    /******************************** Global Variables ******************************/
    public static LevelsManager _instance;
    /// <summary>
    /// Indexed by "levelno" − 1. Each level object's children are its activities, in order.
    /// </summary>
    public GameObject[] levels;
    /// <summary>
    /// Indexed like levels; loadLevel uses element levelno − 1 as the vehicle's starting point.
    /// </summary>
    public GameObject[] characterSpawnPoint;

    /// <summary>
    /// The number of activities in the current level, set by loadLevel. The level is complete when
    /// activityCounter reaches this value exactly.
    /// </summary>
    public int ActivitiesLimit;
    /// <summary>
    /// The index of the activity now in play, among the current level object's children. It starts
    /// from its serialized value and only GamePlaymanager's coroutine raises it.
    /// </summary>
    public int activityCounter;

    /// <summary>
    /// The fire being put out. Update reads and shrinks its startSize, and setCurrentParticle
    /// replaces it for each new activity.
    /// </summary>
    ParticleSystem fireParticle;

    bl_MiniMapItem[] mmi;
    /*********************************** Unity Functions *********************************/
    // Use this for initialization
    void Start () {
        // Set in Start rather than Awake. GamePlaymanager reads it only from its coroutine, which
        // starts after a fire is put out.
        _instance = this;
        loadLevel();
        // Levels 1–3 use the fire truck and 4–6 the ambulance. Any other value, including 0 and
        // numbers above 10, falls to the police car. loadLevel has no case for those, so no level
        // object is shown.
        if (PlayerPrefs.GetInt("levelno") == 1 || PlayerPrefs.GetInt("levelno") == 2 || PlayerPrefs.GetInt("levelno") == 3)
        {
            GamePlaymanager._instance.fireTruck.SetActive(true);
            GamePlaymanager._instance.camera.GetComponent<EVP.VehicleCameraController>().target = GamePlaymanager._instance.fireTruck.transform;
            GamePlaymanager._instance.minimapTarget.GetComponent<bl_MiniMap>().m_Target = GamePlaymanager._instance.fireTruck;
            // Each vehicle gets its own follow distance, height and view ratio. The ambulance
            // branch leaves height at whatever it was before.
            GamePlaymanager._instance.camera.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 12f;
            GamePlaymanager._instance.camera.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 4f;
            GamePlaymanager._instance.camera.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.viewHeightRatio = 0.07f;
            // Only the fire truck levels need a fire particle. Update reads fireParticle only while the
            // fire truck is active.
            setCurrentParticle();
        }
        else if(PlayerPrefs.GetInt("levelno") == 4 || PlayerPrefs.GetInt("levelno") == 5 || PlayerPrefs.GetInt("levelno") == 6)
        {
            // The ambulance levels skip setCurrentParticle; Update only reads fireParticle while
            // the fire truck is active.
            GamePlaymanager._instance.ambulance.SetActive(true);
            GamePlaymanager._instance.camera.GetComponent<EVP.VehicleCameraController>().target = GamePlaymanager._instance.ambulance.transform;
            GamePlaymanager._instance.minimapTarget.GetComponent<bl_MiniMap>().m_Target = GamePlaymanager._instance.ambulance;
            GamePlaymanager._instance.camera.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 7f;
            GamePlaymanager._instance.camera.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.viewHeightRatio = 0.4f;
            
        }
        else
        {
            GamePlaymanager._instance.policeCar.SetActive(true);
            GamePlaymanager._instance.camera.GetComponent<EVP.VehicleCameraController>().target = GamePlaymanager._instance.policeCar.transform;
            GamePlaymanager._instance.minimapTarget.GetComponent<bl_MiniMap>().m_Target = GamePlaymanager._instance.policeCar;
            GamePlaymanager._instance.camera.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 6f;
            GamePlaymanager._instance.camera.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.viewHeightRatio = 0.4f;
            GamePlaymanager._instance.camera.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 3f;


        }
    }
    /******************************** Activity Handlling ******************************/
    public void setCurrentParticle()
    {
        // Expects the particle at activity → first child → first child. For levelno 2 with
        // activityCounter 1 this is levels[1], child 1, its child 0, that one's child 0.
        fireParticle = levels[PlayerPrefs.GetInt("levelno")-1].transform.GetChild(activityCounter).
            transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<ParticleSystem>();

        // Also activates the activity itself, which matters for the first activity that Start sets
        // up.
        levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(activityCounter).gameObject.SetActive(true);
    }
    private void Update()
    {
        // Gating on the fire truck keeps the other vehicle types from reading fireParticle, which
        // is only set for fire truck levels.
        if (GamePlaymanager._instance.fireTruck.activeSelf)
        {
            // A module handle; writing startSize through it changes the live particle system.
            var main = fireParticle.main;
            if (GamePlaymanager._instance.isfirefighting)
            {
                // Shrinks by 0.05 each frame, not each second. A start size of 3 falls below zero
                // after about 60 frames, however long those take.
                if (main.startSize.constant >= 0)
                {
                    // Aims the pipe at the same object that holds the particle system, and the
                    // camera follows the pipe while the fire is shrinking.
                    GamePlaymanager._instance.waterPipe.transform.LookAt(levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(activityCounter).
                     transform.GetChild(0).transform.GetChild(0).gameObject.transform.position);
                    GamePlaymanager._instance.camera.GetComponent<EVP.VehicleCameraController>().target = GamePlaymanager._instance.waterPipe.transform;
                    main.startSize = main.startSize.constant - 0.05f;

                }
            }
            // Runs on the frame the size goes below zero. Clearing isfirefighting below keeps it
            // from starting the coroutine a second time.
            if (main.startSize.constant < 0 && GamePlaymanager._instance.isfirefighting)
            {
                // Stops the looping water sound by turning off looping and removing its clip.
                SoundManager.instance.soundManagerAudioSource.loop = false;
                SoundManager.instance.soundManagerAudioSource.clip = null;
                GamePlaymanager._instance.waterSpray.SetActive(false);
                GamePlaymanager._instance.isfirefighting = false;
                // Shows the activity's second child once its fire is out.
                levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(activityCounter).
              transform.GetChild(1).gameObject.SetActive(true);
                // Started by name on GamePlaymanager, so the coroutine's name has to match this
                // string.
                GamePlaymanager._instance.StartCoroutine("checkNextActivityForLevelComplete");
                
                
                
            }
        }
    }
    /******************************** Set Ui Panel And Vehicle Positions ******************************/
    void loadLevel()
    {
        // Each case is keyed on "levelno", and it uses index levelno − 1 for both the spawn point
        // and the level object. No default case exists, so any other number changes nothing here.
        int levelNumber = PlayerPrefs.GetInt("levelno");
        switch (levelNumber)
        {
            case 1:
                ActivitiesLimit = 1;
                // The timer gets minutes and seconds exactly as written; how Timer combines them
                // into a countdown is up to that component.
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 1;
                GamePlayUI._instance.timer.GetComponent<Timer>().seconds = 60;
                // Only position is copied here; the vehicle keeps the rotation it had in the
                // scene. Cases 2 and 4 copy rotation as well.
                GamePlaymanager._instance.fireTruck.transform.position = characterSpawnPoint[0].transform.position;
                levels[0].SetActive(true);

               
                



                break;
            case 2:
                
                ActivitiesLimit = 2;
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 2;
                GamePlayUI._instance.timer.GetComponent<Timer>().seconds = 60;
                levels[1].SetActive(true);
                GamePlaymanager._instance.fireTruck.transform.position = characterSpawnPoint[1].transform.position;
                GamePlaymanager._instance.fireTruck.transform.rotation = characterSpawnPoint[1].transform.rotation;




                break;
            case 3:
                ActivitiesLimit = 3;
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 3;
                GamePlayUI._instance.timer.GetComponent<Timer>().seconds = 30;
                levels[2].SetActive(true);
                GamePlaymanager._instance.fireTruck.transform.position = characterSpawnPoint[2].transform.position;
                
               
                break;


            case 4:

                ActivitiesLimit = 1;
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 1;
                GamePlayUI._instance.timer.GetComponent<Timer>().seconds = 60;
                GamePlaymanager._instance.ambulance.transform.position = characterSpawnPoint[3].transform.position;
                GamePlaymanager._instance.ambulance.transform.rotation = characterSpawnPoint[3].transform.rotation;
                levels[3].SetActive(true);

               













                break;
            case 5:
                ActivitiesLimit = 2;
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 2;
                GamePlayUI._instance.timer.GetComponent<Timer>().seconds = 60;
                GamePlaymanager._instance.ambulance.transform.position = characterSpawnPoint[4].transform.position;
                levels[4].SetActive(true);

                

                break;
            case 6:
                // Four activities, so the level needs four fires or tasks, one after another,
                // before it counts as complete.
                ActivitiesLimit = 4;
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 4;
                GamePlayUI._instance.timer.GetComponent<Timer>().seconds = 30;
                GamePlaymanager._instance.ambulance.transform.position = characterSpawnPoint[5].transform.position;
                levels[5].SetActive(true);



                break;
             case 7:
                ActivitiesLimit = 1;
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 1;
                GamePlayUI._instance.timer.GetComponent<Timer>().seconds = 30;
                // The police levels turn on the siren sound.
                GamePlaymanager._instance.sirensound.SetActive(true);
                GamePlaymanager._instance.policeCar.transform.position = characterSpawnPoint[6].transform.position;
                levels[6].SetActive(true);
                

                break;
            case 8:
                ActivitiesLimit = 2;
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 2;
                GamePlayUI._instance.timer.GetComponent<Timer>().seconds = 30;
                GamePlaymanager._instance.policeCar.transform.position = characterSpawnPoint[7].transform.position;
                // Police levels 8–10 also turn the siren on, in the same way as level 7.
                GamePlaymanager._instance.sirensound.SetActive(true);
                levels[7].SetActive(true);

                break;
            case 9:
                ActivitiesLimit = 3;
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 3;
                GamePlayUI._instance.timer.GetComponent<Timer>().seconds = 30;
                GamePlaymanager._instance.sirensound.SetActive(true);
                GamePlaymanager._instance.policeCar.transform.position = characterSpawnPoint[8].transform.position;
                levels[8].SetActive(true);
              

                break;
            case 10:
                ActivitiesLimit = 4;
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 4;
                GamePlayUI._instance.timer.GetComponent<Timer>().seconds = 30;
                GamePlaymanager._instance.sirensound.SetActive(true);
                GamePlaymanager._instance.policeCar.transform.position = characterSpawnPoint[9].transform.position;
                levels[9].SetActive(true);

             

                break;
            
        }
    }
}
