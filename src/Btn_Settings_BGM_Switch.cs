/*
 * A settings toggle for background music, stored as 1 or 0 under "isBGM" in PlayerPrefs. Start
 * loads the value and pushes it to Manager_Sounds as a BGM volume of 1 or 0 plus its isBGM flag.
 * It shows the "Sign_BGM_Switch" image opaque for on and transparent for off. A missing key means
 * on, and nothing is written in that case. Each click flips the value, updates Manager_Sounds and
 * the image, and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_Settings_BGM_Switch : MonoBehaviour {
    protected static Btn_Settings_BGM_Switch instance;
    public static Btn_Settings_BGM_Switch Instance
    {
        get
        {
            if( instance == null ){
                instance = (Btn_Settings_BGM_Switch)FindObjectOfType(typeof(Btn_Settings_BGM_Switch));
                if( instance == null ) {
                    Debug.LogError( "Btn_Settings_BGM_Switch Instance Error" );
                }
            }
            return instance;
        }
    }

    Image image;
    /// <summary>
    /// Defaults to 1, so the first click after a fresh install turns music off.
    /// </summary>
    int isBGM = 1;

    void Awake() {
        image = GameObject.Find("Sign_BGM_Switch").GetComponent<Image>();
    }

    void Start() {
        if(PlayerPrefs.HasKey("isBGM")) {
            isBGM = PlayerPrefs.GetInt("isBGM");
            // Any stored value other than 1 is treated as off.
            if (isBGM == 1) {
                Manager_Sounds.Instance.volume.BGM = 1.0f;
                Manager_Sounds.Instance.isBGM = 1;
                image.color = new Color(1, 1, 1, 1);
            } else {
                Manager_Sounds.Instance.volume.BGM = 0.0f;
                Manager_Sounds.Instance.isBGM = 0;
                image.color = new Color(1, 1, 1, 0);
            }
        } else {
            Manager_Sounds.Instance.volume.BGM = 1.0f;
            Manager_Sounds.Instance.isBGM = 1;
            image.color = new Color(1, 1, 1, 1);
        }
    }

    public void OnMouseDown() {
        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

        if (isBGM == 1) {
            SA.Analytics.Google.Manager.Client.SendEventHit("BGM_OFF", "button", "Settings", 0, false);
            isBGM = 0;
            Manager_Sounds.Instance.volume.BGM = 0;
            image.color = new Color(1, 1, 1, 0);
        } else {
            SA.Analytics.Google.Manager.Client.SendEventHit("BGM_ON", "button", "Settings", 1, false);
            isBGM = 1;
            Manager_Sounds.Instance.volume.BGM = 1.0f;
            image.color = new Color(1, 1, 1, 1);
        }
        // Copying the flag after the branch keeps Manager_Sounds.isBGM in step with the local
        // value for both directions.
        Manager_Sounds.Instance.isBGM = isBGM;
        PlayerPrefs.SetInt("isBGM", isBGM);
        PlayerPrefs.Save();
    }
}
