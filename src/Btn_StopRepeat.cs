/*
 * A button that stops the clock's spoken auto-repeat and then hides itself. Start sets the label
 * by device language and, when auto-repeat is disabled, runs setStopRepeat at once, which leaves
 * the button hidden. show and hide switch the whole GameObject on and off.
 */
using UnityEngine;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;
using TMPro;

public class Btn_StopRepeat : MonoBehaviour {
    protected static Btn_StopRepeat instance;
    public static Btn_StopRepeat Instance
    {
        get
        {
            if( instance == null ){
                instance = (Btn_StopRepeat)FindObjectOfType(typeof(Btn_StopRepeat));
                if( instance == null ) {
                    Debug.LogError( "Btn_StopRepeat Instance Error" );
                }
            }
            return instance;
        }
    }


    TextMeshProUGUI UI_text;

    void Awake() {
        // Caching the instance here keeps Instance working after the object is deactivated,
        // because FindObjectOfType skips inactive objects.
        instance = this;
        UI_text = transform.Find("text").gameObject.GetComponent<TextMeshProUGUI>();
    }

    void Start() {
        if(Manager_Game.Instance.IsDeviceLanguage() == "Japanese") {
            UI_text.text = "りぴーとを\nとめる";
        } else {
            UI_text.text = "Stop\nRepeat";
        }

        // With auto-repeat disabled the button hides at startup. Btn_Settings_Speak_Repeat uses
        // the same path when the setting is switched off.
        if(Manager_Game.Instance.isEnableAutoRepeat == 0) {
            setStopRepeat();
        }
    }

    /// <summary>
    /// Does the same as setStopRepeat, plus a sound and an analytics event. This uses the integer
    /// overload of PlaySE.
    /// </summary>
    public void OnMouseDown() {
        Manager_Sounds.Instance.PlaySE(1);

        SA.Analytics.Google.Manager.Client.SendEventHit("StopRepeat", "button", "Scene_Home", 1, false);

        Controller_Clock.Instance.stopRepeatSpeak();
        Btn_ClockMode.Instance.setDisplay();
        hide();
    }

    public void setStopRepeat() {
        Controller_Clock.Instance.stopRepeatSpeak();
        Btn_ClockMode.Instance.setDisplay();
        hide();
    }

    public void show() {
        this.gameObject.SetActive(true);
    }

    public void hide() {
        this.gameObject.SetActive(false);
    }
}
