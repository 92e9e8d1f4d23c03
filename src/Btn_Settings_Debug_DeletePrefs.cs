/*
 * A debug button that plays a UI sound, logs an event, and then erases every PlayerPrefs key and
 * the default Easy Save file.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_Settings_Debug_DeletePrefs : MonoBehaviour {

    void Awake() {}

    public void OnMouseDown() {

        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

        SA.Analytics.Google.Manager.Client.SendEventHit("Debug_DeletePrefs", "button", "Settings", 1, false);
        PlayerPrefs.DeleteAll();
        ES3.DeleteFile();
    }
}
