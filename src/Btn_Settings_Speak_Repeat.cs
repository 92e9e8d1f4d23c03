/*
 * A settings toggle for Manager_Game.isEnableAutoRepeat, stored under "Settings_SpeakRepeat", the
 * same key Btn_Menu_RepeatSpeak reads. Start loads the value, writes and saves 0 on first run, and
 * shows the "Sign_SpeakRepeat" image opaque for 1 and transparent otherwise. Turning the setting
 * off also stops any running repeat through Btn_StopRepeat.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Btn_Settings_Speak_Repeat : MonoBehaviour {
    protected static Btn_Settings_Speak_Repeat instance;
    public static Btn_Settings_Speak_Repeat Instance
    {
        get
        {
            if( instance == null ){
                instance = (Btn_Settings_Speak_Repeat)FindObjectOfType(typeof(Btn_Settings_Speak_Repeat));
                if( instance == null ) {
                    Debug.LogError( "Btn_Settings_Speak_Repeat Instance Error" );
                }
            }
            return instance;
        }
    }

    Image image;

    void Awake() {
        image = GameObject.Find("Sign_SpeakRepeat").GetComponent<Image>();
    }

    void Start() {
        if(PlayerPrefs.HasKey("Settings_SpeakRepeat")) {
            // Any stored value other than 1 is treated as off.
            if (PlayerPrefs.GetInt("Settings_SpeakRepeat") == 1) {
                image.color = new Color(1, 1, 1, 1);
                Manager_Game.Instance.isEnableAutoRepeat = 1;
            } else {
                image.color = new Color(1, 1, 1, 0);
                Manager_Game.Instance.isEnableAutoRepeat = 0;
            }
        } else {
            image.color = new Color(1, 1, 1, 0);
            Manager_Game.Instance.isEnableAutoRepeat = 0;
            PlayerPrefs.SetInt("Settings_SpeakRepeat", Manager_Game.Instance.isEnableAutoRepeat);
            PlayerPrefs.Save();
        }
    }

    public void OnMouseDown() {
        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

        if (Manager_Game.Instance.isEnableAutoRepeat == 1) {

            SA.Analytics.Google.Manager.Client.SendEventHit("SpeakRepeat_OFF", "button", "Settings", 0, false);
            
            Manager_Game.Instance.isEnableAutoRepeat = 0;
            image.color = new Color(1, 1, 1, 0);
            // setStopRepeat stops the clock's repeat, refreshes the clock-mode button and hides
            // the stop button. Btn_StopRepeat caches its instance in Awake, so this lookup works
            // even while that button is hidden.
            Btn_StopRepeat.Instance.setStopRepeat();
        } else {

            SA.Analytics.Google.Manager.Client.SendEventHit("SpeakRepeat_ON", "button", "Settings", 1, false);

            Manager_Game.Instance.isEnableAutoRepeat = 1;
            image.color = new Color(1, 1, 1, 1);
        }
        // Saved after either branch, so the key always matches Manager_Game.
        PlayerPrefs.SetInt("Settings_SpeakRepeat", Manager_Game.Instance.isEnableAutoRepeat);
        PlayerPrefs.Save();
    }
}
