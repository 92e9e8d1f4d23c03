/*
 * A settings toggle for Manager_Sounds.isUsrVoiceActive, stored under "isUsrVoiceActive". Start
 * only sets the image from the stored value, transparent when the key is missing, and does not
 * copy the value into Manager_Sounds. Clicks read and flip the Manager_Sounds flag, update the
 * image and save.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_Settings_UserVoice : MonoBehaviour {
    protected static Btn_Settings_UserVoice instance;
    public static Btn_Settings_UserVoice Instance
    {
        get
        {
            if( instance == null ){
                instance = (Btn_Settings_UserVoice)FindObjectOfType(typeof(Btn_Settings_UserVoice));
                if( instance == null ) {
                    Debug.LogError( "Btn_Settings_UserVoice Instance Error" );
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Public so it can be assigned in the Inspector; Awake does not look it up.
    /// </summary>
    public Image image;

    void Awake() {}

    void Start() {
        if(PlayerPrefs.HasKey("isUsrVoiceActive")) {
            if (PlayerPrefs.GetInt("isUsrVoiceActive") == 1) {
                image.color = new Color(1, 1, 1, 1);
            } else {
                image.color = new Color(1, 1, 1, 0);
            }
        } else {
            image.color = new Color(1, 1, 1, 0);
        }
    }

    public void OnMouseDown() {
        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

        // The decision uses Manager_Sounds' current flag, not the stored key Start read.
        if (Manager_Sounds.Instance.isUsrVoiceActive == 1) {
            SA.Analytics.Google.Manager.Client.SendEventHit("SpeakUserVoice_OFF", "button", "Settings", 0, false);
            Manager_Sounds.Instance.isUsrVoiceActive = 0;
            image.color = new Color(1, 1, 1, 0);
        } else {
            SA.Analytics.Google.Manager.Client.SendEventHit("SpeakUserVoice_ON", "button", "Settings", 1, false);
            Manager_Sounds.Instance.isUsrVoiceActive = 1;
            image.color = new Color(1, 1, 1, 1);
        }
        PlayerPrefs.SetInt("isUsrVoiceActive", Manager_Sounds.Instance.isUsrVoiceActive);
        PlayerPrefs.Save();
    }

}
