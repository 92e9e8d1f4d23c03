/*
 * A click toggle that switches the clock between two scales and swaps its own sprite between pMax
 * and pMin. isMax holds the current state, and clicks are ignored while Manager_Game.isHowto is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Btn_ScalePlate : MonoBehaviour {
    protected static Btn_ScalePlate instance;
    public static Btn_ScalePlate Instance
    {
        get
        {
            if( instance == null ){
                instance = (Btn_ScalePlate)FindObjectOfType(typeof(Btn_ScalePlate));
                if( instance == null ) {
                    Debug.LogError( "Btn_ScalePlate Instance Error" );
                }
            }
            return instance;
        }
    }

    public bool isMax;

    Image image;
    GameObject Menu;

    public Sprite pMax;
    public Sprite pMin;

    void Awake() {
        Menu = GameObject.Find("Menu");
        image = gameObject.GetComponent<Image>();
    }

    void Start() {
    }

    //マウスが押された時
    public void OnMouseDown() {

        if(Manager_Game.Instance.isHowto) {
            return;
        }
    
        SA.Analytics.Google.Manager.Client.SendEventHit("ScalePlate", "button", "Scene_Home", 1, false);

        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

        // The sprite shows the state being switched to, so when isMax is true the pMin sprite is
        // shown.
        if(isMax) {
            image.sprite = pMin;
        } else {
            image.sprite = pMax;
        }

        // changeScale receives the value from before the flip. For example, isMax true leads to
        // changeScale(true), and then isMax becomes false.
        UI_Clock.Instance.changeScale(isMax);
        isMax = !isMax;
        Controller_Popup.Instance.Close();

    }
}
