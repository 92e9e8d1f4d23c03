/*
 * A menu button that starts spoken auto-repeat on the clock when tapped. Start reads the stored
 * "Settings_SpeakRepeat" preference to choose the white active look or the gray disabled look, and
 * it sets the label for Japanese or any other language. setDisplay later works the look out again
 * from Manager_Game and Controller_Clock state, while setGray and setActive force one look. Taps
 * come from EasyTouch's global On_SimpleTap event, which is subscribed only while the object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using HedgehogTeam.EasyTouch;

public class Btn_Menu_RepeatSpeak : MonoBehaviour {
    protected static Btn_Menu_RepeatSpeak instance;
    /// <summary>
    /// Finds the component lazily with FindObjectOfType on first access. If none is in the scene,
    /// it logs an error and returns null.
    /// </summary>
    public static Btn_Menu_RepeatSpeak Instance
    {
        get
        {
            if( instance == null ){
                instance = (Btn_Menu_RepeatSpeak)FindObjectOfType(typeof(Btn_Menu_RepeatSpeak));
                if( instance == null ) {
                    Debug.LogError( "Btn_Menu_RepeatSpeak Instance Error" );
                }
            }
            return instance;
        }
    }

    GameObject Menu;
    Image image;
    TextMeshProUGUI menu_0;
    Button button;
    /// <summary>
    /// Mirrors button.interactable. onTap checks this flag because taps arrive through the
    /// EasyTouch event, not through the Button's click.
    /// </summary>
    bool isActive;

    void OnEnable() {
        EasyTouch.On_SimpleTap += onTap;
    }
    /// <summary>
    /// Removing a handler that is not subscribed does nothing, so running this from both OnDisable
    /// and OnDestroy is harmless.
    /// </summary>
    void OnDisable() {
        UnsubscribeEvent();
    }
    void OnDestroy() {
        UnsubscribeEvent();
    }
    void UnsubscribeEvent() {
        EasyTouch.On_SimpleTap -= onTap;
    }

    void Awake() {
        image = this.GetComponent<Image>();
        // The child must be named "menu0", and onTap matches tapped elements against that same
        // name.
        menu_0 = transform.Find("menu0").GetComponent<TextMeshProUGUI>();
        button = this.GetComponent<Button>();
    }

    void Start() {
        if( PlayerPrefs.HasKey("Settings_SpeakRepeat") ) {
            if( PlayerPrefs.GetInt("Settings_SpeakRepeat") == 1 ) {
                image.color = new Color(1, 1, 1, 1);
                menu_0.color = new Color(0, 0, 0, 1);
                button.interactable = true;
                isActive = true;
                Manager_Game.Instance.isEnableAutoRepeat = 1;
            } else {
                image.color = new Color(0.3f, 0.3f, 0.3f, 1);
                menu_0.color = new Color(0.4f, 0.4f, 0.4f, 1);
                button.interactable = false;
                isActive = false;
            }
        } else {
            image.color = new Color(0.3f, 0.3f, 0.3f, 1);
            menu_0.color = new Color(0.4f, 0.4f, 0.4f, 1);
            button.interactable = false;
            isActive = false;

            Manager_Game.Instance.isEnableAutoRepeat = 0;
            PlayerPrefs.SetInt("Settings_SpeakRepeat", Manager_Game.Instance.isEnableAutoRepeat);
            PlayerPrefs.Save();
        }

        /* 言語ごとに処理が必要 */
        if( Manager_Game.Instance.IsDeviceLanguage() == "Japanese" ) {
            menu_0.text = "じこくリピート";
        } else {
            menu_0.text = "Auto Repeat";
        }
    }

    public void setGray() {
        image.color = new Color(0.3f, 0.3f, 0.3f, 1);
        menu_0.color = new Color(0.4f, 0.4f, 0.4f, 1);
        button.interactable = false;
        isActive = false;
    }
    public void setActive() {
        image.color = new Color(1, 1, 1, 1);
        menu_0.color = new Color(0, 0, 0, 1);
        button.interactable = true;
        isActive = true;
    }

    /// <summary>
    /// The button is active only when auto-repeat is enabled (1), no repeat is running, and the
    /// clock is in clock mode. For example, isEnableAutoRepeat 1 with isAutoRepeat true gives the
    /// gray look.
    /// </summary>
    public void setDisplay() {
        if(
            Manager_Game.Instance.isEnableAutoRepeat == 1
         && Manager_Game.Instance.isAutoRepeat == false 
         && Controller_Clock.Instance.isClockMode == true) {
            image.color = new Color(1, 1, 1, 1);
            menu_0.color = new Color(0, 0, 0, 1);
            button.interactable = true;
            isActive = true;
        } else {
            image.color = new Color(0.3f, 0.3f, 0.3f, 1);
            menu_0.color = new Color(0.4f, 0.4f, 0.4f, 1);
            button.interactable = false;
            isActive = false;
        }
    }

    public void onTap(Gesture gesture) {
        if(isActive != true) {
            return;
        }
        // pickedUIElement is null when the tap hits no UI. The name check limits the action to
        // taps on this button's label.
        if (gesture.pickedUIElement == null || gesture.pickedUIElement.name != "menu0") {
            return;
        }
        
        SA.Analytics.Google.Manager.Client.SendEventHit("Menu_RepeatSpeak", "button", "Scene_Home", 1, false);

        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);
        // Starts the repeat first, then grays both this button and the clock-mode button while the
        // repeat runs, and finally closes the popup.
        Controller_Clock.Instance.setRepeatSpeak();
        Btn_ClockMode.Instance.setGray();
        setGray();

        Controller_Popup.Instance.Close();
    }
}
