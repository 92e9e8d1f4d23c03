using UnityEngine;

/// <summary>
/// Quiz type 4 keeps only its score board; the type menu offers types 1 to 3.
/// </summary>
public class Controller_Kani_Question4 : MonoBehaviour
{
    protected static Controller_Kani_Question4 instance;
    public static Controller_Kani_Question4 Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Kani_Question4)FindObjectOfType(typeof(Controller_Kani_Question4));

                if (instance == null)
                {
                    Debug.LogError("Controller_Kani_Question4 Instance Error");
                }
            }

            return instance;
        }
    }

    private int curQuestion;//取り組んだ問題の数
    private int score;      //得点

    private int questionType = 4;
    private int level = 1;

    public GameObject ScoreBoard;

    public void StartQuestion()
    {
        level = UI_Clock_Question.Instance.QuestionLevel;
        UpdateScoreBoard();
    }

    /// <summary>
    /// Reloads from the saved record using the level cached by StartQuestion.
    /// </summary>
    public void UpdateScoreBoard()
    {
        score = Manager_Game.Instance.ScoreRecord[questionType - 1, level - 1, 0];
        curQuestion = Manager_Game.Instance.ScoreRecord[questionType - 1, level - 1, 1];

        ScoreBoard.GetComponent<Controller_Score_Question>().SetScore(score, curQuestion);
    }
}
