/*
 * Drives the question-select crab. Awake caches two text components under TimeDisp. Speak fires
 * the Talk trigger and writes the prompt into the text that fits the device language, turning the
 * other text off.
 */
using TMPro;
using UnityEngine;

public class Controller_Kani_QuestionSelect : MonoBehaviour
{
    protected static Controller_Kani_QuestionSelect instance;
    private TextMeshProUGUI text_time;
    private TextMeshProUGUI text_time_e;

    /// <summary>
    /// Looks up the scene's copy on first use; if there is none, it logs an error and returns null.
    /// </summary>
    public static Controller_Kani_QuestionSelect Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Kani_QuestionSelect)FindObjectOfType(typeof(Controller_Kani_QuestionSelect));
                if (instance == null)
                {
                    Debug.LogError("Controller_Kani_QuestionSelect Instance Error");
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        // Both texts must exist under TimeDisp, or Find returns null and the GetComponent call
        // throws here.
        text_time = transform.Find("TimeDisp/text_time").GetComponent<TextMeshProUGUI>();
        text_time_e = transform.Find("TimeDisp/text_time_e").GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// UI_Clock_Question.Init calls this from its Start, which may run before this crab's Start,
    /// so nothing here is cleared in Start.
    /// </summary>
    public void Speak()
    {
        setAnim("Talk");
        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            text_time.enabled = true;
            text_time_e.enabled = false;
            text_time.text = "どの もんだいに\nするか えらんでね\n(ボタンをタップ)";
        }
        else
        {
            text_time_e.enabled = true;
            text_time.enabled = false;
            text_time_e.text = "Select \nquestion type\n(Tap a button)";
        }
    }

    /// <summary>
    /// STATUS names an Animator trigger; the Animator is fetched on every call, not cached.
    /// </summary>
    public void setAnim(string STATUS)
    {
        GetComponent<Animator>().SetTrigger(STATUS);
    }
}
