using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The crab's voice-language button: switches Manager_Game.sndLanguage between Japanese and
/// English and stores it under "SndLanguage", which Manager_Game.Start reads.
/// </summary>
public class Btn_Lang : MonoBehaviour
{
    Image image;
    public Sprite pJapanese;
    public Sprite pEnglish;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    void Start()
    {
        setSprite();
    }

    public void OnMouseDown()
    {
        // Taps are ignored while the how-to is running.
        if (Manager_Game.Instance.isHowto)
        {
            return;
        }
        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

        if (Manager_Game.Instance.sndLanguage == "Japanese")
        {
            Manager_Game.Instance.sndLanguage = "English";
        }
        else
        {
            Manager_Game.Instance.sndLanguage = "Japanese";
        }
        SA.Analytics.Google.Manager.Client.SendEventHit("SndLanguage_" + Manager_Game.Instance.sndLanguage, "button", "Scene_Home", 1, false);
        PlayerPrefs.SetString("SndLanguage", Manager_Game.Instance.sndLanguage);
        PlayerPrefs.Save();
        setSprite();
    }

    void setSprite()
    {
        if (Manager_Game.Instance.sndLanguage == "Japanese")
        {
            image.sprite = pJapanese;
        }
        else
        {
            image.sprite = pEnglish;
        }
    }
}
