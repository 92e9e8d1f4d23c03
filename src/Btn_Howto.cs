/*
 * Opens the how-to panel "UI_Setting". Awake finds the panel and hides it, so it must be active
 * when the scene loads, because GameObject.Find only finds active objects. On screens no larger
 * than 640x960 the tap hides the banner. It also sets isHowto, which other buttons check to ignore
 * taps.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_Howto : MonoBehaviour
{
    //Imageオブジェクト
    private Image image;

    //resource
    public Sprite pJ;
    public Sprite pE;

    //UI_Settingオブジェクト取得用
    private GameObject Howto;

    void Awake()
    {
        //各オブジェクト取得
        image = this.gameObject.GetComponent<Image>();
        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            image.sprite = pJ;
        }
        else
        {
            image.sprite = pE;
        }
        Howto = GameObject.Find("UI_Setting");
        Howto.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
    }

    public void OnMouseDown()
    {
        SA.Analytics.Google.Manager.Client.SendEventHit("howto", "button", "Scene_Home", 1);
        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

        // Both dimensions must be within the limits; Btn_Howto_Close shows the banner again under
        // the same test.
        if (Screen.currentResolution.height <= 960)
        {
            if (Screen.currentResolution.width <= 640)
            {
                Controller_AdMob.Instance.bannerView.Hide();
            }
        }
        Howto.SetActive(true);
        Manager_Game.Instance.isHowto = true;
        Manager_Sounds.Instance.stopVoice();
    }
}
