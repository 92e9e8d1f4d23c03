/*
 * A settings toggle for Manager_Sounds.isNeedCloseMsg, stored under "Settings_SpeakClose". Start
 * loads the value, writes and saves 1 on first run, and shows the "Sign_SpeakClose" image opaque
 * for 1 and transparent otherwise. Clicks flip the flag held in Manager_Sounds, update the image
 * and save. No local copy is kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_Settings_Speak_Close : MonoBehaviour {
    protected static Btn_Settings_Speak_Close instance;
    public static Btn_Settings_Speak_Close Instance
    {
        get
        {
            if( instance == null ){
                instance = (Btn_Settings_Speak_Close)FindObjectOfType(typeof(Btn_Settings_Speak_Close));
                if( instance == null ) {
                    Debug.LogError( "Btn_Settings_Speak_Close Instance Error" );
                }
            }
            return instance;
        }
    }

    Image image;

    void Awake() {
        image = GameObject.Find("Sign_SpeakClose").GetComponent<Image>();
    }

    void Start() {

        if(PlayerPrefs.HasKey("Settings_SpeakClose")) {
            // Any stored value other than 1 is treated as off.
            if (PlayerPrefs.GetInt("Settings_SpeakClose") == 1) {
                image.color = new Color(1, 1, 1, 1);
                Manager_Sounds.Instance.isNeedCloseMsg = 1;
            } else {
                image.color = new Color(1, 1, 1, 0);
                Manager_Sounds.Instance.isNeedCloseMsg = 0;
            }
        } else {
            image.color = new Color(1, 1, 1, 1);
            Manager_Sounds.Instance.isNeedCloseMsg = 1;
            PlayerPrefs.SetInt("Settings_SpeakClose", Manager_Sounds.Instance.isNeedCloseMsg);
            PlayerPrefs.Save();
        }
    }

    public void OnMouseDown() {
        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

        // The state is read from Manager_Sounds on every click, so the toggle follows whatever
        // value that object holds at that moment.
        if (Manager_Sounds.Instance.isNeedCloseMsg == 1) {
            SA.Analytics.Google.Manager.Client.SendEventHit("SpeakClose_OFF", "button", "Settings", 0, false);

            Manager_Sounds.Instance.isNeedCloseMsg = 0;
            image.color = new Color(1, 1, 1, 0);
        } else {
            SA.Analytics.Google.Manager.Client.SendEventHit("SpeakClose_ON", "button", "Settings", 1, false);

            Manager_Sounds.Instance.isNeedCloseMsg = 1;
            image.color = new Color(1, 1, 1, 1);
        }
        // Saved after either branch, so the stored key always matches the flag just set.
        PlayerPrefs.SetInt("Settings_SpeakClose", Manager_Sounds.Instance.isNeedCloseMsg);
        PlayerPrefs.Save();
    }
}
