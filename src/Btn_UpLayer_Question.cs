using UnityEngine;
using TMPro;

/// <summary>
/// The back button of the question scene (Btn_UpLayer). While a quiz runs it shows the quiz's level.
/// </summary>
public class Btn_UpLayer_Question : MonoBehaviour
{
    protected static Btn_UpLayer_Question instance;
    public static Btn_UpLayer_Question Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Btn_UpLayer_Question)FindObjectOfType(typeof(Btn_UpLayer_Question));
                if (instance == null)
                {
                    Debug.LogError("Btn_UpLayer_Question Instance Error");
                }
            }
            return instance;
        }
    }

    private TextMeshProUGUI Txt_Level;

    void Awake()
    {
        Txt_Level = transform.Find("Txt_Level").GetComponent<TextMeshProUGUI>();
        Txt_Level.text = string.Empty;
    }

    /// <summary>
    /// LAYER 3 is a running quiz. LEVEL 1 to 3 shows that level, 0 clears it.
    /// </summary>
    public void SetLevel(int LAYER, int LEVEL)
    {
        if (LAYER != 3 || LEVEL < 1 || LEVEL > 3)
        {
            Txt_Level.text = string.Empty;
            return;
        }

        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            string[] levels = { "かんたん", "ふつう", "むずかしい" };
            Txt_Level.text = levels[LEVEL - 1];
        }
        else
        {
            string[] levels = { "EASY", "NORMAL", "HARD" };
            Txt_Level.text = levels[LEVEL - 1];
        }
    }

    public void OnMouseDown()
    {
        UI_Clock_Question.Instance.OnBtnUpLayer();
    }
}
