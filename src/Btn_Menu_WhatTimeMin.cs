/*
 * A menu button that opens the "WhatTimeXmin" popup. Awake caches the "Menu" object and the
 * "menu1" label, and Start sets the label by device language and marks the button active. Taps
 * come through EasyTouch's global On_SimpleTap event and count only when the button is active and
 * the tapped UI element is "menu1". A valid tap plays a UI sound, opens the popup and hides Menu.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using HedgehogTeam.EasyTouch;

public class Btn_Menu_WhatTimeMin : MonoBehaviour {
    protected static Btn_Menu_WhatTimeMin instance;
    public static Btn_Menu_WhatTimeMin Instance
    {
        get
        {
            if( instance == null ){
                instance = (Btn_Menu_WhatTimeMin)FindObjectOfType(typeof(Btn_Menu_WhatTimeMin));
                if( instance == null ) {
                    Debug.LogError( "Btn_Menu_WhatTimeMin Instance Error" );
                }
            }
            return instance;
        }
    }

    GameObject Menu;
    Image image;
    TextMeshProUGUI menu_1;
    Button button;
    /// <summary>
    /// Starts false until Start runs, so taps before then are ignored.
    /// </summary>
    bool isActive;
    
    void OnEnable() {
        EasyTouch.On_SimpleTap += onTap;
    }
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
        // GameObject.Find returns only active objects, so "Menu" must be active when Awake runs.
        Menu = GameObject.Find("Menu");
        image = this.GetComponent<Image>();
        menu_1 = transform.Find("menu1").GetComponent<TextMeshProUGUI>();
        button = this.GetComponent<Button>();
    }

    void Start() {

        /* 言語ごとに処理が必要 */
        if( Manager_Game.Instance.IsDeviceLanguage() == "Japanese" ) {
            // The "\n" splits the Japanese label over two lines.
            menu_1.text = "これって\n  なんじ？";
        } else {
            menu_1.text = "What time?";
        }
        isActive = true;
    }

    public void setGray() {
        image.color = new Color(0.3f, 0.3f, 0.3f, 1);
        menu_1.color = new Color(0.4f, 0.4f, 0.4f, 1);
        button.interactable = false;
        isActive = false;
    }
    public void setActive() {
        image.color = new Color(1, 1, 1, 1);
        menu_1.color = new Color(0, 0, 0, 1);
        button.interactable = true;
        isActive = true;
    }

    public void onTap(Gesture gesture) {
        if(isActive != true) {
            return;
        }
        if (gesture.pickedUIElement == null || gesture.pickedUIElement.name != "menu1") {
            return;
        }

        SA.Analytics.Google.Manager.Client.SendEventHit("Menu_WhatTimeXmin", "button", "Scene_Home", 1, false);

        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);
        Controller_Popup.Instance.Open("WhatTimeXmin");
        // Uses the Menu reference cached in Awake. If Find returned null there, this call throws.
        Menu.SetActive(false);
    }
}
