/*
 * Fills the reset-confirmation popup's message in the device language. It names either every
 * record or one record, built from the question type and level it reads from UI_Clock_Question.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Asks before a record is reset. Its yes button calls UI_Clock_Question.ResetRecord, which clears
/// the record asked about here; its no button calls UI_Clock_Question._Close_Popup_CheckResetRecord.
/// </summary>
public class Controller_Popup_CheckResetRecord : MonoBehaviour
{
    protected static Controller_Popup_CheckResetRecord instance;
    /// <summary>
    /// Looks up the scene's copy on first use; if there is none, it logs an error and returns null.
    /// </summary>
    public static Controller_Popup_CheckResetRecord Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Popup_CheckResetRecord)FindObjectOfType(typeof(Controller_Popup_CheckResetRecord));
                if (instance == null)
                {
                    Debug.LogError("Controller_Popup_CheckResetRecord Instance Error");
                }
            }
            return instance;
        }
    }

    private TextMeshProUGUI Txt_Message;

    void Awake()
    {
        // Txt_Message must be a direct child, or this Awake throws.
        Txt_Message = transform.Find("Txt_Message").GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// true asks about every record; false about the current type and level of UI_Clock_Question.
    /// </summary>
    public void dispAll(bool ALL)
    {
        // Both values are read even when ALL is true, where neither is used.
        int type = UI_Clock_Question.Instance.QuestionType;
        int level = UI_Clock_Question.Instance.QuestionLevel;

        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            if (ALL)
            {
                Txt_Message.text = "すべての せいせきを\nリセットしますか？";
            }
            else
            {
                string[] types = { "いま　なんじ？", "とけいのはりを　あわせる", "これって　なんじ？" };
                string[] levels = { "かんたん", "ふつう", "むずかしい" };
                // A type outside 1 to 3 is named by its number instead, so type 4 gives もんだい4.
                string typeName = (1 <= type && type <= types.Length) ? types[type - 1] : "もんだい" + type;
                // level has no such guard: it must be 1 to 3, or levels[level - 1] throws an
                // IndexOutOfRangeException; level 2 selects the middle entry.
                Txt_Message.text = "「" + typeName + "」の\n「" + levels[level - 1] + "」の せいせきを\nリセットしますか？";
            }
        }
        else
        {
            if (ALL)
            {
                Txt_Message.text = "Reset\nall records?";
            }
            else
            {
                string[] types = { "What time is it now?", "Set the time with hands", "What time is it?" };
                string[] levels = { "EASY", "NORMAL", "HARD" };
                // Same fallback as the Japanese branch: type 4 reads Question 4.
                string typeName = (1 <= type && type <= types.Length) ? types[type - 1] : "Question " + type;
                Txt_Message.text = "Reset the record of\n\"" + typeName + "\"\n" + levels[level - 1] + "?";
            }
        }
    }
}
