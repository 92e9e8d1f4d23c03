using UnityEngine;
using HedgehogTeam.EasyTouch;

/// <summary>
/// Opens the crab's menu on a long press, and the input panels through Controller_InputUI.
/// </summary>
public class Controller_Popup : MonoBehaviour
{
    protected static Controller_Popup instance;
    public static Controller_Popup Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Popup)FindObjectOfType(typeof(Controller_Popup));
                if (instance == null)
                {
                    Debug.LogError("Controller_Popup Instance Error");
                }
            }
            return instance;
        }
    }

    GameObject Menu;
    GameObject Panel; //Controller_InputUIで開いたパネル

    void OnEnable()
    {
        EasyTouch.On_LongTap += onLongTap;
    }
    void OnDisable()
    {
        UnsubscribeEvent();
    }
    void OnDestroy()
    {
        UnsubscribeEvent();
    }
    void UnsubscribeEvent()
    {
        EasyTouch.On_LongTap -= onLongTap;
    }

    void Awake()
    {
        // GameObject.Find sees only active objects, so "Menu" must be active at load; Start hides it
        // after every Btn_Menu_* has found it in its Awake.
        Menu = GameObject.Find("Menu");
    }

    void Start()
    {
        Menu.SetActive(false);
    }

    //カニを長押し
    void onLongTap(Gesture gesture)
    {
        if (Manager_Game.Instance.isHowto)
        {
            return;
        }
        if (gesture.IsOverUIElement() == false)
        {
            return;
        }
        if (gesture.pickedUIElement.name == "Kani")
        {
            Open("Menu");
        }
    }

    public void Open(string NAME)
    {
        if (NAME == "Menu")
        {
            Menu.SetActive(true);
            // Lit only when repeat is allowed, not running, and the clock is live.
            Btn_Menu_RepeatSpeak.Instance.setDisplay();
        }
        else
        {
            Controller_InputUI.Instance.Open(NAME);
            Panel = GameObject.Find(NAME);
        }
    }

    public void Close()
    {
        Menu.SetActive(false);
        if (Panel != null)
        {
            Panel.SetActive(false);
            Panel = null;
        }
    }
}
