/*
 * Switches the clock plate between fine and rough scale on each tap and shows the matching
 * Japanese or English sprite. The button shows the sprite for the current isFine value, passes
 * that value to Controller_ClockPlate.changeSprite and then flips it. For example, a tap with
 * isFine true shows the Fine sprite, sends true to the plate and leaves isFine false, so the next
 * tap shows Rough.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_ClockScale : MonoBehaviour
{
    protected static Btn_ClockScale instance;   //このクラスの唯一のインスタンス
    public static Btn_ClockScale Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Btn_ClockScale)FindObjectOfType(typeof(Btn_ClockScale));  //objectを返す
                if (instance == null)
                {
                    Debug.LogError(typeof(Btn_ClockScale) + " Instance Error");
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Set in the inspector; it is the value sent to the plate on the next tap, not the scale
    /// currently shown.
    /// </summary>
    public bool isFine;

    //Imageオブジェクト
    private Image image;

    //resource
    public Sprite pFine_J;
    public Sprite pRough_J;

    public Sprite pFine_E;
    public Sprite pRough_E;

    void Awake()
    {
        //各オブジェクト取得
        image = this.gameObject.GetComponent<Image>();
        // Awake always shows the Fine sprite, whatever the starting value of isFine.
        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            image.sprite = pFine_J;
        }
        else
        {
            image.sprite = pFine_E;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    public void OnMouseDown()
    {
        if (Manager_Game.Instance.isHowto == true) return;

        // The analytics label depends on whether the question scene is open.
        if (Manager_Game.Instance.isQuestion)
            SA.Analytics.Google.Manager.Client.SendEventHit("ClockScale", "button", "Scene_Question", 1);
        else
            SA.Analytics.Google.Manager.Client.SendEventHit("ClockScale", "button", "Scene_Home", 1);

        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);
        if (isFine)
        {
            if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
            {
                image.sprite = pFine_J;
            }
            else
            {
                image.sprite = pFine_E;
            }
        }
        else
        {
            if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
            {
                image.sprite = pRough_J;
            }
            else
            {
                image.sprite = pRough_E;
            }
        }
        Controller_ClockPlate.Instance.changeSprite(isFine);
        isFine = !isFine;
    }
}
