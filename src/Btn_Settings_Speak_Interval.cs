/*
 * A four-choice selector for the repeat interval, which marks the chosen option by making one of
 * the child images "Sign_0" to "Sign_3" opaque. Start clears every mark and lights the one at the
 * stored index "Settings_SpeakIntervalNum", writing 0 on first run. OnMouseDown takes the choice
 * index, lights that mark, maps it to Manager_Game.RepeatIntervalSec and stores the index. Start
 * restores only the mark; RepeatIntervalSec is assigned here only on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_Settings_Speak_Interval : MonoBehaviour {
    protected static Btn_Settings_Speak_Interval instance;
    public static Btn_Settings_Speak_Interval Instance
    {
        get
        {
            if( instance == null ){
                instance = (Btn_Settings_Speak_Interval)FindObjectOfType(typeof(Btn_Settings_Speak_Interval));
                if( instance == null ) {
                    Debug.LogError( "Btn_Settings_Speak_Interval Instance Error" );
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// The array length of 4 fixes the number of choices, and Awake needs a child for each one.
    /// </summary>
    Image[] image = new Image[4];

    void Awake() {
        for (int i = 0; i < image.Length; i++) {
            image[i] = transform.Find("Sign_" + i).gameObject.GetComponent<Image>();
        }
    }

    void Start() {
        for (int i = 0; i < image.Length; i++) {
            image[i].color = new Color(1, 1, 1, 0);
        }

        if(PlayerPrefs.HasKey("Settings_SpeakIntervalNum")) {
            // The stored index must be between 0 and 3, or the array access throws.
            image[PlayerPrefs.GetInt("Settings_SpeakIntervalNum")].color = new Color(1, 1, 1, 1);
        } else {
            image[0].color = new Color(1, 1, 1, 1);
            PlayerPrefs.SetInt("Settings_SpeakIntervalNum", 0);
            PlayerPrefs.Save();
        }
    }

    public void OnMouseDown(int NUM) {
        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

        for (int i = 0; i < image.Length; i++) {
            image[i].color = new Color(1, 1, 1, 0);
        }
        // NUM indexes the array before the switch runs, so it must be between 0 and 3.
        image[NUM].color = new Color(1, 1, 1, 1);

        // Maps the index to seconds: 0 to 30, 1 to 60, 2 to 120 and 3 to 300. For example, NUM 2
        // sets 120 and sends the event "SpeakInterval_120".
        switch(NUM) {
            case 0:
                Manager_Game.Instance.RepeatIntervalSec = 30;
                break;
            case 1:
                Manager_Game.Instance.RepeatIntervalSec = 60;
                break;
            case 2:
                Manager_Game.Instance.RepeatIntervalSec = 120;
                break;
            case 3:
                Manager_Game.Instance.RepeatIntervalSec = 300;
                break;
            default:
                Manager_Game.Instance.RepeatIntervalSec = 30;
                NUM = 0;
                break;
        }

        SA.Analytics.Google.Manager.Client.SendEventHit("SpeakInterval_" + Manager_Game.Instance.RepeatIntervalSec, "button", "Settings", 0, false);

        // Stores the index, not the seconds, and Start uses that index to choose the mark.
        PlayerPrefs.SetInt("Settings_SpeakIntervalNum", NUM);
        PlayerPrefs.Save();
    }
}
