/*
 * A settings toggle for Manager_Sounds.isNeedStartMsg, stored under "Settings_SpeakNow". Start
 * loads the value, writes and saves 1 on first run, and shows the "Sign_SpeakNow" image opaque for
 * 1 and transparent otherwise. Clicks flip the flag held in Manager_Sounds, update the image and
 * save.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_Settings_Speak_Now : MonoBehaviour {
    protected static Btn_Settings_Speak_Now instance;
    public static Btn_Settings_Speak_Now Instance
    {
        get
        {
            if( instance == null ){
                instance = (Btn_Settings_Speak_Now)FindObjectOfType(typeof(Btn_Settings_Speak_Now));
                if( instance == null ) {
                    Debug.LogError( "Btn_Settings_Speak_Now Instance Error" );
                }
            }
            return instance;
        }
    }

    Image image;

    void Awake() {
        image = GameObject.Find("Sign_SpeakNow").GetComponent<Image>();
    }

    void Start() {

        if(PlayerPrefs.HasKey("Settings_SpeakNow")) {
            // Any stored value other than 1 is treated as off.
            if (PlayerPrefs.GetInt("Settings_SpeakNow") == 1) {
                image.color = new Color(1, 1, 1, 1);
                Manager_Sounds.Instance.isNeedStartMsg = 1;
            } else {
                image.color = new Color(1, 1, 1, 0);
                Manager_Sounds.Instance.isNeedStartMsg = 0;
            }
        } else {
            image.color = new Color(1, 1, 1, 1);
            Manager_Sounds.Instance.isNeedStartMsg = 1;
            PlayerPrefs.SetInt("Settings_SpeakNow", Manager_Sounds.Instance.isNeedStartMsg);
            PlayerPrefs.Save();
        }   
    }

    public void OnMouseDown() {
        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

        // The state is read from Manager_Sounds on each click rather than from a local copy.
        if (Manager_Sounds.Instance.isNeedStartMsg == 1) {
            SA.Analytics.Google.Manager.Client.SendEventHit("SpeakNow_OFF", "button", "Settings", 0, false);

            Manager_Sounds.Instance.isNeedStartMsg = 0;
            image.color = new Color(1, 1, 1, 0);
        } else {
            SA.Analytics.Google.Manager.Client.SendEventHit("SpeakNow_ON", "button", "Settings", 1, false);

            Manager_Sounds.Instance.isNeedStartMsg = 1;
            image.color = new Color(1, 1, 1, 1);
        }
        // Saved after either branch, so the stored key always matches the flag just set.
        PlayerPrefs.SetInt("Settings_SpeakNow", Manager_Sounds.Instance.isNeedStartMsg);
        PlayerPrefs.Save();
    }
}
