/*
 * Menu entry that opens the question scene. It reacts to EasyTouch simple taps instead of its own
 * click and accepts only taps whose picked UI element is named "menu2". The handler is added in
 * OnEnable and removed in OnDisable and OnDestroy. setGray and setActive switch isActive, which
 * gates taps, together with the colours and button state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HedgehogTeam.EasyTouch;

public class Btn_Menu_Question : MonoBehaviour
{
    protected static Btn_Menu_Question instance;   //このクラスの唯一のインスタンス
    public static Btn_Menu_Question Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Btn_Menu_Question)FindObjectOfType(typeof(Btn_Menu_Question));  //objectを返す
                if (instance == null)
                {
                    Debug.LogError(typeof(Btn_Menu_Question) + " Instance Error");
                }
            }

            return instance;
        }
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so repeated enable cycles do not stack handlers.
        EasyTouch.On_SimpleTap += onTap;
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        // Removing a handler that is not attached does nothing for a C# event, so the second
        // removal here is harmless.
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_SimpleTap -= onTap;
    }

    //Menuオブジェクト取得用
    private GameObject Menu;

    //Imageオブジェクト
    private Image image;

    /// <summary>
    /// Child label "menu2", the same name the tap filter checks.
    /// </summary>
    private TextMeshProUGUI menu_2;

    // ボタン
    Button button;

    // 機能が有効化
    private bool isActive;

    void Awake()
    {
        //各オブジェクト取得
        Menu = GameObject.Find("Menu");

        image = this.GetComponent<Image>();
        menu_2 = this.transform.Find("menu2").GetComponent<TextMeshProUGUI>();
        button = GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            menu_2.text = "とけいの\n  もんだい";
        }
        else
        {
            menu_2.text = "Questions\n of time";
        }

        isActive = true;
    }

    public void setGray()
    {
        image.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
        menu_2.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
        button.interactable = false;
        isActive = false;
    }

    public void setActive()
    {
        image.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        menu_2.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
        button.interactable = true;
        isActive = true;
    }

    public void onTap(Gesture gesture)
    {
        if (!isActive) return;

        // The handler receives every simple tap in the scene, so taps on other elements are
        // dropped here.
        if (gesture.pickedUIElement == null || gesture.pickedUIElement.name != "menu2") return;

        SA.Analytics.Google.Manager.Client.SendEventHit("Menu_Question", "button", "Scene_Home", 1);
        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI_2);

        // 自動切り替え停止中なら解除する
        if (Manager_Game.Instance.isAutoRepeat)
        {
            // Auto-repeat is stopped before the question scene opens.
            Btn_StopRepeat.Instance.setStopRepeat();
        }

        Manager_Sounds.Instance.stopVoice();

        Scene_Home.Instance.OpenQuestion();
        // The menu is hidden after OpenQuestion has been called.
        Menu.SetActive(false);
    }
}
