/*
 * Shows the briefing for the current level as typed text. Start picks the story from "levelno",
 * empties the Text and starts PlayText, which adds one character every 0.1 seconds and plays the
 * typewriter sound after each one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITextTypeWriter : MonoBehaviour
{

    private Text txt;
    private string story;

    // Use this for initialization
    void Start()
    {

        assigCurrentLevelText();

    }

    void assigCurrentLevelText()
    {
        txt = this.GetComponent<Text>();

        // A "levelno" outside 1 to 10 matches no case, so whatever the Text already held becomes
        // the story.
        switch (PlayerPrefs.GetInt("levelno"))
        {
            case 1:
                txt.text = "Ready to enter the castle. Climb up the wall and kill the guard.";
                break;

            case 2:
                txt.text = "You are in now.Go find ladder climb down, Kill two enemies and move on.";
                break;

            case 3:
                txt.text = "Kill one boss and two enemies standing in your way and move forward.";
                break;

            case 4:
                txt.text = "Deal carefully with these patrolling guards. Kill them and clear your way.";
                break;

            case 5:
                txt.text = "Kill five enemies and show them your power.";
                break;

            case 6:
                txt.text = "Protect castle, kill five enemies patrolling on castle walls and ensure safety of castle.";
                break;

            case 7:
                txt.text = "Kill guards and their boss to enter royal castle gate.";
                break;

            case 8:
                txt.text = "Now you are in royal castle. Destroy all guards and have access to big boss.";
                break;

            case 9:
                txt.text = "Kill all enemies at different locations of castle.";
                break;

            case 10:
                txt.text = "Beat the final soldier and rule over the castle.";
                break;
        }

        story = txt.text;

        txt.text = string.Empty;
        // Started by name, so renaming PlayText breaks this call without a compile error.
        StartCoroutine("PlayText");
    }

    IEnumerator PlayText()
    {


        // A 60-character line takes about 6 seconds to appear; the sound plays after each wait,
        // once per character.
        foreach (char c in story)
        {
            txt.text += c;
            yield return new WaitForSeconds(0.1f);
            if (SoundManager.instance != null)
                SoundManager.instance.playTypeWriter();

        }
    }



}
