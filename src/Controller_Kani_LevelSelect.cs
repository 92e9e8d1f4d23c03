/*
 * Controls the crab on the level-select scene, which prompts the player to pick a question level.
 * Awake finds its children relative to this object, Start blanks the text field chosen by device
 * language, and Speak fills that field and starts the talk animation.
 */
using TMPro;
using UnityEngine;

public class Controller_Kani_LevelSelect : MonoBehaviour
{
    protected static Controller_Kani_LevelSelect instance;
    private GameObject talkBox;
    private TextMeshProUGUI text_time;
    private TextMeshProUGUI text_time_e;

    private GameObject Tap_TARGET;

    public static Controller_Kani_LevelSelect Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Kani_LevelSelect)FindObjectOfType(typeof(Controller_Kani_LevelSelect));
                if (instance == null)
                {
                    Debug.LogError("Controller_Kani_LevelSelect Instance Error");
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        // transform.Find searches only this object's children, so TimeDisp and TapTarget must sit
        // beneath it.
        talkBox = transform.Find("TimeDisp").gameObject;
        text_time = transform.Find("TimeDisp/text_time").GetComponent<TextMeshProUGUI>();
        text_time_e = transform.Find("TimeDisp/text_time_e").GetComponent<TextMeshProUGUI>();

        Tap_TARGET = transform.Find("TapTarget").gameObject;
    }

    void Start()
    {
        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            text_time.enabled = true;
            text_time_e.enabled = false;
            text_time.text = string.Empty;
        }
        else
        {
            text_time_e.enabled = true;
            text_time.enabled = false;
            text_time_e.text = string.Empty;
        }
    }

    public void Speak()
    {
        setAnim("Talk");
        // Speak rewrites whichever field suits the language; it does not change the speech box's
        // visibility.
        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            text_time.enabled = true;
            text_time_e.enabled = false;
            text_time.text = "もんだいのレベルを\nえらんでね\n(ボタンをタップ)";
        }
        else
        {
            text_time_e.enabled = true;
            text_time.enabled = false;
            text_time_e.text = "Select \nquestion level\n(Tap a button)";
        }
    }

    public void setAnim(string STATUS)
    {
        GetComponent<Animator>().SetTrigger(STATUS);
    }

    public void checkAnime_IdleCloseEye()
    {
        // With ints the range is 0 to 19, and only 0 and 10 leave no remainder, so the eyes close
        // on about one call in ten.
        if (Random.Range(0, 20) % 10 == 0)
        {
            setAnim("ClosingEyes");
        }
    }
}
