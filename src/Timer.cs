using UnityEngine;
using UnityEngine.UI;
public class Timer : MonoBehaviour
{

    public float minutes;
    public float seconds;
    public Text timerTxt;

    // Use this for initialization
    void Start()
    {
        // First tick runs immediately, so a second is subtracted at start.
        InvokeRepeating("timerFunction", 0, 1f);
    }

    void timerFunction()
    {

        seconds = seconds - 1;
        timerTxt.text = minutes.ToString() + ":" + seconds.ToString();

        // Example: 1 minute and 1 second shows "1:0" and then becomes 0:60. The level fails on
        // reaching 0:0. Whole minutes with 0 seconds pass through -1 first, hence <= 0.
        if (seconds <= 0 && minutes > 0)
        {
            minutes--;
            seconds = 60;
        }

        if (minutes == 0 && seconds <= 0)
        {
            GamePlaymanager._instance.levelFail();

        }



    }

    // Update is called once per frame
    void Update()
    {

    }



}
