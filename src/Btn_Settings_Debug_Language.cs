/*
 * A debug toggle that flips the stored "Settings_Debug_Language" value between 0 and 1 on each
 * click. Start creates the key as 0 when it is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_Settings_Debug_Language : MonoBehaviour {
    void Awake() {}
    void Start() {
        if(!PlayerPrefs.HasKey("Settings_Debug_Language")) {
            PlayerPrefs.SetInt("Settings_Debug_Language", 0);
            PlayerPrefs.Save();
        }
    }

    public void OnMouseDown() {

        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

        SA.Analytics.Google.Manager.Client.SendEventHit("Debug_Language", "button", "Settings", 1, false);    
        // Any stored value other than 1 becomes 1 on click.
        if(PlayerPrefs.GetInt("Settings_Debug_Language") == 1){
            PlayerPrefs.SetInt("Settings_Debug_Language", 0);
        } else {
            PlayerPrefs.SetInt("Settings_Debug_Language", 1);
        }
        PlayerPrefs.Save();
    }
}
