/*
 * Drives the crab character on the home scene, where a tap either speaks the current clock time,
 * stops that speech, or dismisses a hint. Other code calls SpeakTime and showHint, which write a
 * message built from Controller_Clock's hour and minute, or the hint text, into one of two text
 * fields chosen by language. The sound manager's isSaying flag and the local isShowHint flag
 * decide what the next tap does. Awake must find the TimeDisp children before Start hides the
 * speech box.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Controller_Kani : MonoBehaviour
{
    protected static Controller_Kani instance;

    /// <summary>
    /// Speech box found by global name in Awake; showTime and showHint show it, and hideTime hides
    /// it.
    /// </summary>
    private GameObject talkBox;

    public GameObject Title_TalkBox;  
    public GameObject TapTarget;
    public GameObject Btn_Lang;
    public GameObject Btn_ScalePlate;  
    public TextMeshProUGUI Title_Hint;

    private TextMeshProUGUI text_time;
    private TextMeshProUGUI text_time_e;

    /// <summary>
    /// True from showHint until the next tap closes the hint; it sends OnMouseDown into its second
    /// branch.
    /// </summary>
    private bool isShowHint = false;
    private GameObject Tap_TARGET;

    public static Controller_Kani Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Kani)FindObjectOfType(typeof(Controller_Kani));
                if (instance == null)
                {
                    Debug.LogError("Controller_Kani Instance Error");
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        talkBox = GameObject.Find("TimeDisp");
        text_time = GameObject.Find("TimeDisp/text_time").GetComponent<TextMeshProUGUI>();
        text_time_e = GameObject.Find("TimeDisp/text_time_e").GetComponent<TextMeshProUGUI>();
        Tap_TARGET = transform.Find("TapTarget").gameObject;
    }

    void Start()
    {
        // Only the text field for the sound language stays enabled; showTime and showHint
        // re-enable the field they write to.
        if (Manager_Game.Instance.sndLanguage == "Japanese")
        {
            text_time_e.enabled = false;
        }
        else
        {
            text_time.enabled = false;
        }
        talkBox.SetActive(false);
        Title_TalkBox.SetActive(false);
    }

    //CLICKED
    public void OnMouseDown()
    {
        // An analytics event is sent on every tap, before the branch is chosen.
        SA.Analytics.Google.Manager.Client.SendEventHit("Kani", "button", "Scene_Home", 1, false);

        // Speech in progress takes priority over an open hint: the tap stops speech and returns to
        // idle, leaving isShowHint as it is.
        if (Manager_Sounds.Instance.isSaying)
        {
            setAnim("Idle");
            hideTime();
            if (Manager_Game.Instance.sndLanguage == "Japanese")
            {
                Manager_Sounds.Instance.sayTime("stop");
            }
            else
            {
                Manager_Sounds.Instance.sayTime_Eng("stop");
            }
        }
        else if (isShowHint == true)
        {
            isShowHint = false;
            setAnim("Idle");
            Controller_Question_Response.Instance.Close_SignTap();
            hideTime();
            Btn_Lang.SetActive(true);
            Btn_ScalePlate.SetActive(true);
            UI_Clock.Instance.CloseHint();
        }
        else
        {
            setAnim("Talk");
            showTime("Normal", 0, false);
            if (Manager_Game.Instance.sndLanguage == "Japanese")
            {
                Manager_Sounds.Instance.sayTime("start");
            }
            else
            {
                Manager_Sounds.Instance.sayTime_Eng("start");
            }
        }
    }

    /// <summary>
    /// Shows the labelled time, then passes "hour" to the speech call for the current sound
    /// language.
    /// </summary>
    public void SpeakTime(int MIN, bool isAfter)
    {
        showTime("WhatTime", MIN, isAfter);
        if (Manager_Game.Instance.sndLanguage == "Japanese")
        {
            Manager_Sounds.Instance.sayTime("hour");
        }
        else
        {
            Manager_Sounds.Instance.sayTime_Eng("hour");
        }
    }


    public void setAnim(string STATUS)
    {
        // Fetches the Animator on each call; the trigger name must exist in its controller.
        GetComponent<Animator>().SetTrigger(STATUS);
    }

    public void showTime(string FROM, int MIN, bool isAfter)
    {
        talkBox.SetActive(true);
        string AMPM = "";
        int now_h = Controller_Clock.Instance.now_h;
        int now_m = Controller_Clock.Instance.now_m;
        // Converts the 24-hour clock to 12-hour: 15 becomes 3 pm, 12 stays 12 pm, 0 becomes 12 am
        // and 9 stays 9 am.
        int now_h_12 = now_h;
        if ((12 <= now_h) && (now_h < 24))
        {
            if (Manager_Game.Instance.sndLanguage == "Japanese")
            {
                AMPM = "ごご";
            }
            else
            {
                AMPM = " pm.";
            }
            if (now_h != 12)
            {
                now_h_12 = now_h - 12;
            }
        }
        else
        {
            if (Manager_Game.Instance.sndLanguage == "Japanese")
            {
                AMPM = "ごぜん";
            }
            else
            {
                AMPM = " am.";
            }
            // Both 0 and 24 fall into this branch and are shown as 12 am.
            if ((now_h == 0) || (now_h == 24))
            {
                now_h_12 = 12;
            }
        }

        if (Manager_Game.Instance.sndLanguage == "Japanese")
        {
            text_time.enabled = true;
            text_time_e.enabled = false;
            // FROM chooses the message; any value other than "Normal" or "WhatTime" leaves the
            // previous text in place while the box is still shown.
            if (FROM == "Normal")
            {
                text_time.text = "いまは、\n" + AMPM + now_h_12 + "じ " + now_m + "ふん\nだよ。";
            }
            else if (FROM == "WhatTime")
            {
                // MIN and isAfter only fill the red label; the time shown is the clock's current
                // time either way.
                if (isAfter == true)
                {
                    text_time.text = "<color=red>" + MIN + "ふん ご</color>は、\n" + AMPM + now_h_12 + "じ " + now_m + "ふん\nだよ。";
                }
                else
                {
                    text_time.text = "<color=red>" + MIN + "ふん まえ</color>は、\n" + AMPM + now_h_12 + "じ " + now_m + "ふん\nだよ。";
                }
            }
        }
        else
        {
            text_time_e.enabled = true;
            text_time.enabled = false;
            string minuteS;
            minuteS = now_m.ToString();
            // English pads minutes to two digits, so 7:05 rather than 7:5; the Japanese text uses
            // the bare number.
            if (now_m < 10)
            {
                minuteS = "0" + minuteS;
            }
            if (FROM == "Normal")
            {
                text_time_e.text = "It's " + now_h_12 + ":" + minuteS + AMPM;
            }
            else if (FROM == "WhatTime")
            {
                if (isAfter == true)
                {
                    text_time_e.text = "<color=red>In " + MIN + "min</color>,\nit's " + now_h_12 + ":" + minuteS + AMPM;
                }
                else
                {
                    text_time_e.text = "<color=red>Before " + MIN + "min ago</color>,\nit's " + now_h_12 + ":" + minuteS + AMPM;
                }
            }
        }
    }

    public void hideTime()
    {
        talkBox.SetActive(false);
        Title_TalkBox.SetActive(false);
    }

    /// <summary>
    /// Hides the language and scale buttons, shows the titled box and a tap sign on the crab, and
    /// sends the next tap to the hint-closing branch.
    /// </summary>
    public void showHint(string TEXT)
    {

        Debug.Log("Kani:showHint");
        Btn_Lang.SetActive(false);
        Btn_ScalePlate.SetActive(false);
        isShowHint = true;
        talkBox.SetActive(true);
        Title_TalkBox.SetActive(true);
        Controller_Question_Response.Instance.Show_SignTap(Tap_TARGET, 2.0f);
        setAnim("Talk");
        // Chooses the language from the device setting rather than sndLanguage, which Start and
        // showTime use.
        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            Title_Hint.text = "ヒント";
            text_time.enabled = true;
            text_time_e.enabled = false;
            text_time.text = TEXT;
        }
        else
        {
            Title_Hint.text = "HINT";
            text_time_e.enabled = true;
            text_time.enabled = false;
            text_time_e.text = TEXT;
        }
    }

    public void checkAnime_IdleCloseEye()
    {
        // Random.Range with ints excludes the upper bound, so this picks 0 to 9 and triggers on
        // the five even values, about half the time.
        if (Random.Range(0, 10) % 2 == 0)
        {
            setAnim("ClosingEyes");
        }
    }
}
