/*
 * Shows a score and a total as text, both "0" until SetScore replaces them.
 */
using UnityEngine;
using TMPro;

public class Controller_Score_Question : MonoBehaviour
{
    public TextMeshProUGUI Txt_Score;
    public TextMeshProUGUI Txt_Total;

    private void Awake()
    {
        Txt_Score.text = "0";
        Txt_Total.text = "0";
    }
    public void SetScore(int SCORE, int TOTAL)
    {
        Txt_Score.text = SCORE.ToString();
        Txt_Total.text = TOTAL.ToString();
    }
}
