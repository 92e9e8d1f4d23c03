/*
 * Runs a clock-reading quiz in which the player sets the clock hands to the time a given number of
 * minutes before or after a shown start time. StartQuestion loads the saved score and question
 * count for this quiz type and level, then a short coroutine makes a question and either shows it
 * or begins a three-step intro. Taps on the object move a string state machine (curStatus) through
 * Speak, which shows text, sets the question and hint hands, grades the answer and saves the
 * scores. The start time is shared with Controller_Question_Clock, which this class reads in Awake
 * and writes back each time a question is made.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

/// <summary>
/// Quiz controller for question type 3; it reads the player's answer from
/// Controller_Question_Clock.now_h and now_m and keeps its progress in Manager_Game.ScoreRecord.
/// </summary>
public class Controller_Kani_Question3 : MonoBehaviour
{
    /// <summary>
    /// Cached scene instance, filled on first use of Instance.
    /// </summary>
    protected static Controller_Kani_Question3 instance;
    private GameObject talkBox;

    private TextMeshProUGUI text_time;
    private TextMeshProUGUI text_time_e;
    /// <summary>
    /// Questions answered so far at this type and level; it is increased on every check, right or
    /// wrong.
    /// </summary>
    private int curQuestion;
    /// <summary>
    /// Right answers at this type and level.
    /// </summary>
    private int score;
    /// <summary>
    /// Difficulty taken from UI_Clock_Question, used as 1, 2 or 3 and as index level - 1 into
    /// ScoreRecord.
    /// </summary>
    private int level;

    /// <summary>
    /// Wrong checks since the last right answer or the last StartQuestion.
    /// </summary>
    private int curMiss;
    /// <summary>
    /// Number of misses at which the Japanese flow switches to showing the hint.
    /// </summary>
    private int maxMiss = 3;
    /// <summary>
    /// Fixed quiz type; questionType - 1 gives the first ScoreRecord index, so this quiz uses slot
    /// 2.
    /// </summary>
    private int questionType = 3;

    /// <summary>
    /// qHour and qMin are the shown start time, qMin2 is the number of minutes to move forward or
    /// back from it.
    /// </summary>
    private int qHour, qMin, qMin2; //Question Time
    /// <summary>
    /// The expected clock reading, worked out from the start time and the offset.
    /// </summary>
    private int corHour, corMin; //Correct Answer
    /// <summary>
    /// Name of the current step, matched as text in OnMouseDown and Speak; empty means taps do
    /// nothing.
    /// </summary>
    private string curStatus = string.Empty;
    /// <summary>
    /// Hour of the previous question, used to avoid asking two questions in a row with the same
    /// hour.
    /// </summary>
    private int preHour;

    private GameObject Tap_TARGET;
    public GameObject ScoreBoard;

    /// <summary>
    /// True when the answer is qMin2 minutes after the start time, false when it is before.
    /// </summary>
    bool isAfter = true;

    /// <summary>
    /// Returns the cached instance, searching the scene once when it is null; if none is found it
    /// logs an error and returns null.
    /// </summary>
    public static Controller_Kani_Question3 Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Kani_Question3)FindObjectOfType(typeof(Controller_Kani_Question3));

                if (instance == null)
                {
                    Debug.LogError("Controller_Kani_Question3 Instance Error");
                }
            }

            return instance;
        }
    }

    void Awake()
    {
        // The child paths must exist under this object, or Find returns null and these lines
        // throw.
        talkBox = transform.Find("TimeDisp").gameObject;
        text_time = transform.Find("TimeDisp/text_time").GetComponent<TextMeshProUGUI>();
        text_time_e = transform.Find("TimeDisp/text_time_e").GetComponent<TextMeshProUGUI>();
        Tap_TARGET = transform.Find("TapTarget").gameObject;

        // Takes the start time already held by the shared clock, so the values are set before any
        // question is made.
        qHour = Controller_Question_Clock.Instance.qHour;
        qMin = Controller_Question_Clock.Instance.qMin;
    }

    // Use this for initialization
    void Start()
    {
        // Only one of the two labels is shown at a time: text_time for Japanese and text_time_e
        // for other languages; both start blank.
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

    /// <summary>
    /// Entry point for a round: restores progress from ScoreRecord[questionType - 1, level - 1, 0
    /// for score or 1 for count], clears the miss count and refreshes the board.
    /// </summary>
    public void StartQuestion()
    {
        level = UI_Clock_Question.Instance.QuestionLevel;
        score = Manager_Game.Instance.ScoreRecord[questionType - 1, (level - 1), 0];
        curQuestion = Manager_Game.Instance.ScoreRecord[questionType - 1, (level - 1), 1];
        curMiss = 0;

        ScoreBoard.GetComponent<Controller_Score_Question>().SetScore(score, curQuestion);

        // The question is made after a short wait rather than at once.
        StartCoroutine(DeleyStart());
    }

    IEnumerator DeleyStart()
    {
        yield return new WaitForSeconds(0.1f);

        SetQuestionTime();

        // A player with earlier questions at this level goes straight to the question; a new
        // player first sees the three intro steps.
        if (curQuestion > 0)
        {
            Speak("QUESTION");
        }
        else
        {
            Speak("START1");
        }
    }

    /// <summary>
    /// Picks a random start time and offset for the current level and works out the answer; it
    /// hides the hint hands but does not move the question hands.
    /// </summary>
    void SetQuestionTime()
    {
        Hand_Hour_Question_Hint_q3.Instance.hide();
        Hand_Min_Question_Hint_q3.Instance.hide();

        //設定難易度
        if (level == 1) //easy
        {
            // Easy: whole hours only (1 to 12 with minute 0), offset 1 to 59 minutes.
            qHour = Random.Range(1, 13);
            qMin = 0;
            qMin2 = Random.Range(1, 60);
        }
        else if (level == 2)//normal
        {
            qHour = Random.Range(1, 13);
            // Random.Range(1, 6) gives 1 to 5, so minutes are 10, 20, 30, 40 or 50.
            qMin = Random.Range(1, 6) * 10; //1~5
            qMin2 = Random.Range(1, 60);
        }
        else if (level == 3) //hard
        {
            qHour = Random.Range(1, 13);
            // Hard: any minute 1 to 59, offset 11 to 59.
            qMin = Random.Range(1, 60);
            qMin2 = Random.Range(11, 60);
        }

        // After the first question the same hour is not allowed twice in a row; the nested call
        // rerolls every value and records preHour itself, and the outer call then goes on with the
        // new qHour, qMin and qMin2.
        if(curQuestion > 0 && preHour == qHour){
            Debug.Log("SetQuestionTime()_Again");
            SetQuestionTime();
        }else{
            preHour = qHour;
        }

        // Time in minutes from midnight; for example 3:20 gives 20 + 180 = 200.
        int q_time = qMin + (qHour * 60);

        // Random.Range(0, 10) gives 0 to 9; the five even values choose "before" and the five odd
        // ones "after".
        int whichNum = Random.Range(0, 10);
        if (whichNum % 2 == 0)
        {
            Debug.Log("whichNum:" + whichNum);
            isAfter = false;
        }
        else
        {
            isAfter = true;
        }

        // For example 200 after 45 minutes gives 245, before 45 minutes gives 155.
        if (isAfter)
        {
            q_time = q_time + qMin2;
        }
        else
        {
            q_time = q_time - qMin2;
        }

        // Folds the total into 0 to 1439 minutes; for example -30 gives (-30 % 1440) + 1440 = 1410
        // and 1500 gives 60.
        if (q_time < 0)
        {
            q_time = (q_time % 1440) + 1440;
        }
        else if (q_time >= 1440)
        {
            q_time = q_time % 1440;
        }

        // For example 245 gives corMin 5 and corHour 4, and 155 gives 2:35; since qHour is 12 at
        // most, corHour can be 0 or 12 and up.
        corMin = q_time % 60;
        corHour = Mathf.FloorToInt(q_time / 60);

        // Publishes the new start time to the shared clock.
        Controller_Question_Clock.Instance.qHour = qHour;
        Controller_Question_Clock.Instance.qMin = qMin;
    }

    /// <summary>
    /// Each tap closes any response and tap sign, then does the step for curStatus; the three intro
    /// steps also play a sound.
    /// </summary>
    public void OnMouseDown()
    {
        Controller_Question_Response.Instance.Close_Response();
        Controller_Question_Response.Instance.Close_SignTap();

        switch (curStatus)
        {
            case "START1":
                Speak("START2");
                Manager_Sounds.Instance.PlaySE(6);
                break;
            case "START2":
                Speak("START3");
                Manager_Sounds.Instance.PlaySE(6);
                break;
            case "START3":
                Speak("QUESTION");
                Manager_Sounds.Instance.PlaySE(6);
                break;
            // A tap while a question is shown grades the player's clock.
            case "QUESTION":
                Speak("CHECK");
                break;
            // Status CHECK is only set after the hint has been shown, so this tap grades the
            // answer again.
            case "CHECK":
                Speak("CHECK");

                break;
            // Reached only after a Japanese miss count hits maxMiss; this tap shows the hint.
            case "ANSWER":
                Speak("ANSWER");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Carries out one step and sets curStatus to the step a later tap should run.
    /// </summary>
    void Speak(string STATUS)
    {
        switch (STATUS)
        {
            case "START1":
                Controller_Question_Response.Instance.Show_SignTap(Tap_TARGET, 1f);
                if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
                {
                    text_time.enabled = true;
                    text_time_e.enabled = false;

                    text_time.text = "いまから ボクが\nじこくを みせるから\n(ここをタップ)";

                }
                else
                {
                    text_time_e.enabled = true;
                    text_time.enabled = false;
                    text_time_e.text = "Now, I will show\nthe time,\n(Tap here to next)";
                }
                curStatus = STATUS;
                break;

            case "START2":
                Controller_Question_Response.Instance.Show_SignTap(Tap_TARGET, 0.5f);
                if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
                {
                    text_time.enabled = true;
                    text_time_e.enabled = false;
                    text_time.text = "もんだいの\nこたえに なるように\n(ここをタップ)";
                }
                else
                {
                    text_time_e.enabled = true;
                    text_time.enabled = false;
                    text_time_e.text = "Set the hands\nof the clock\n(Tap here to next)";
                }
                curStatus = STATUS;
                break;
            case "START3":
                Controller_Question_Response.Instance.Show_SignTap(Tap_TARGET, 0.5f);
                if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
                {
                    text_time.enabled = true;
                    text_time_e.enabled = false;
                    text_time.text = "とけいの はりを\n あわせてね。\n(ここをタップ)";
                }
                else
                {
                    text_time_e.enabled = true;
                    text_time.enabled = false;
                    text_time_e.text = "to be an answer\nto the question.\n(Tap here to next)";
                }
                curStatus = STATUS;
                break;

            case "QUESTION":
                // After 100 questions the counters start over; the reset is kept in memory and is
                // written to ScoreRecord at the next check.
                if (curQuestion >= 100)
                {
                    curQuestion = 0;
                    score = 0;
                }

                // Sends an event named from level and question number, for example
                // "Qt:3_Lv:2_Qn:5_Disp".
                SA.Analytics.Google.Manager.Client.SendEventHit("Qt:3_Lv:" + level + "_Qn:" + curQuestion + "_Disp", "button", "Scene_Question", 1, false);

                setAnim("Idle");
                Manager_Sounds.Instance.StopVoice();

                showTime();

                // The question hands and the hint base are set only when there are no pending
                // misses, so a retry after a miss leaves them where they are. curMiss goes back to
                // zero on a right answer and on a new start.
                if (curMiss == 0)
                {
                    //products Hand
                    Hand_Hour_Question3.Instance.setTimeQuestion(qHour, qMin);
                    Hand_Min_Question3.Instance.setTimeQuestion(qMin);

                    //Hint Hand
                    Hand_Hour_Question_Hint_q3.Instance.setBaseTime(qHour, qMin);
                    Hand_Min_Question_Hint_q3.Instance.setBaseTime(qMin);
                }

                Manager_Sounds.Instance.PlaySE(7);

                curStatus = STATUS;
                break;

            // Stops the voice, counts the question, compares the expected time with the clock's
            // now_h and now_m, then gives feedback and picks the next step.
            case "CHECK":
                if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
                {
                    Manager_Sounds.Instance.sayTimeQuestion("stop");
                }
                else
                {
                    Manager_Sounds.Instance.sayTimeQuestion_Eng("stop");
                }

                Manager_Sounds.Instance.StopVoice();

                Controller_Question_Response.Instance.Show_SignTap(Tap_TARGET, 1f);

                // The count and the current score are stored before grading, so a wrong answer is
                // recorded with the score unchanged.
                curQuestion++;
                Manager_Game.Instance.ScoreRecord[questionType - 1, (level - 1), 1] = curQuestion;
                Manager_Game.Instance.ScoreRecord[questionType - 1, (level - 1), 0] = score;

                // Both hour and minute must match exactly.
                if ((corHour == Controller_Question_Clock.Instance.now_h) && (corMin == Controller_Question_Clock.Instance.now_m))
                {
                    SA.Analytics.Google.Manager.Client.SendEventHit("Qt:3_Lv:" + level + "_Qn:" + curQuestion + "_Good", "button", "Scene_Question", 1, false);

                    // The right answer raises the score and stores it again over the value just
                    // written.
                    score++;
                    Debug.Log("questionType:" + questionType + ", level:" + level + ", score:" + score);
                    Manager_Game.Instance.ScoreRecord[questionType - 1, (level - 1), 0] = score;
                    ScoreBoard.GetComponent<Controller_Score_Question>().SetScore(score, curQuestion);

                    setAnim("Glad");
                    curMiss = 0;

                    if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
                    {
                        // Random.Range(1, 4) gives 1 to 3, picking one of three messages with its
                        // own voice clip.
                        int randtemp = Random.Range(1, 4);
                        int rand;
                        string textTemp = string.Empty;
                        switch (randtemp)
                        {
                            case 1:
                                textTemp = "あたり！\n(ここをタップで\nつぎのもんだい)";
                                rand = 2;
                                break;
                            case 2:
                                textTemp = "やったね！\n(ここをタップで\nつぎのもんだい)";
                                rand = 7;
                                break;
                            case 3:
                                textTemp = "いえ〜い！\n(ここをタップで\nつぎのもんだい)";
                                rand = 8;
                                break;
                            default:
                                textTemp = "あたり！\n(ここをタップで\nつぎのもんだい)";
                                rand = 3;
                                break;
                        }

                        text_time.enabled = true;
                        text_time_e.enabled = false;
                        text_time.text = textTemp;

                        Manager_Sounds.Instance.PlayVoice(rand);
                    }
                    else
                    {
                        text_time_e.enabled = true;
                        text_time.enabled = false;
                        text_time_e.text = "Great!\n(Tap here to\n next question)";
                        Manager_Sounds.Instance.PlayVoice_Eng(3);
                    }

                    Controller_Question_Response.Instance.Show_Response("Great");

                    // The next question is made now, but its text and hands only show after the
                    // next tap runs QUESTION.
                    SetQuestionTime();

                    // START3 makes the next tap run QUESTION.
                    curStatus = "START3";
                }
                else
                {
                    SA.Analytics.Google.Manager.Client.SendEventHit("Qt:3_Lv:" + level + "_Qn:" + curQuestion + "_Bad", "button", "Scene_Question", 1, false);

                    setAnim("Sad");
                    curMiss++;
                    ScoreBoard.GetComponent<Controller_Score_Question>().SetScore(score, curQuestion);

                    if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
                    {
                        // Same three-way random choice as for a right answer, with other messages
                        // and clips.
                        int randtemp = Random.Range(1, 4);
                        int rand;
                        string textTemp = string.Empty;
                        switch (randtemp)
                        {
                            case 1:
                                textTemp = "あわてないで\nゆっくりかんがえて\n(ここをタップ)";
                                rand = 3;
                                break;
                            case 2:
                                textTemp = "あれ〜？\n(ここをタップ)";
                                rand = 4;
                                break;
                            case 3:
                                textTemp = "もうちょっと\nがんばろう\n(ここをタップ)";
                                rand = 5;
                                break;
                            default:
                                textTemp = "あわてないで\nゆっくりかんがえて\n(ここをタップ)";
                                rand = 3;
                                break;
                        }
                        text_time.enabled = true;
                        text_time_e.enabled = false;
                        text_time.text = textTemp;

                        Manager_Sounds.Instance.PlayVoice(rand);
                    }
                    else
                    {
                        text_time_e.enabled = true;
                        text_time.enabled = false;
                        text_time_e.text = "Try a bit more\n(Tap here to retry)";
                        Manager_Sounds.Instance.PlayVoice_Eng(4);
                    }

                    Controller_Question_Response.Instance.Show_Response("Sad");

                    // Only the Japanese flow can reach the hint step; other languages always go
                    // back to the question.
                    if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
                    {
                        if (curMiss >= maxMiss)
                        {
                            curStatus = "ANSWER";
                        }
                        else
                        {
                            curStatus = "START3";
                        }
                    }
                    else
                    {
                        curStatus = "START3";
                    }
                }

                // Persists the whole score array after every check, right or wrong.
                ES3.Save<int[,,]>("ScoreRecord", Manager_Game.Instance.ScoreRecord);

                break;

            // Shows the start time and offset again and moves the hint hands to the expected time,
            // then waits for a tap to grade again; curMiss is not reset, so a further miss comes
            // back here.
            case "ANSWER":
                SA.Analytics.Google.Manager.Client.SendEventHit("Qt:3_Lv:" + level + "_Qn:" + curQuestion + "_Hint", "button", "Scene_Question", 1, false);

                setAnim("Idle");
                Manager_Sounds.Instance.StopVoice();
                if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
                {
                    text_time.enabled = true;
                    text_time_e.enabled = false;
					
					if(isAfter){
						 text_time.text = qHour + "じ " + qMin + "ふん の\n<color=red>" + qMin2 +  "ふん</color> <color=blue>ご</color> の\nヒントに あわせて！";
					}else{
						 text_time.text = qHour + "じ " + qMin + "ふん の\n<color=red>" + qMin2 +  "ふん</color> <color=orange>まえ</color> の\nヒントに あわせて！";
					}
					
					

                    Manager_Sounds.Instance.PlayVoice(6);
                }
                else
                {
                    text_time_e.enabled = true;
                    text_time.enabled = false;
                    text_time_e.text = "Hint is";
                }

                Hand_Hour_Question_Hint_q3.Instance.setHintTime(corHour, corMin);
                Hand_Min_Question_Hint_q3.Instance.setHintTime(corMin);

                curStatus = "CHECK";
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Shows the tap sign over this object with a value of 1, as in the first intro step.
    /// </summary>
    public void Show_SignTap()
    {
        Controller_Question_Response.Instance.Show_SignTap(Tap_TARGET, 1f);
    }

    /// <summary>
    /// Fires an Animator trigger with the given name on this object.
    /// </summary>
    public void setAnim(string STATUS)
    {
        GetComponent<Animator>().SetTrigger(STATUS);
    }

    /// <summary>
    /// Makes the talk box visible and writes the question in the device language with the offset in
    /// red and the direction in blue or orange.
    /// </summary>
    void showTime()
    {
        talkBox.SetActive(true);

        Debug.Log("showTime():edited_h(qHour%12):" + qHour);

        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            text_time.enabled = true;
            text_time_e.enabled = false;
			
			if(isAfter){
				 text_time.text = qHour + "じ " + qMin + "ふん の\n<color=red>" + qMin2 +  "ふん</color> <color=blue>ご</color> は？\nあわせたら タップ！";
			}else{
				 text_time.text = qHour + "じ " + qMin + "ふん の\n<color=red>" + qMin2 +  "ふん</color> <color=orange>まえ</color> は？\nあわせたら タップ！";
			}
        }
        else
        {
            text_time_e.enabled = true;
            text_time.enabled = false;
            // Pads minutes to two digits, so 3:5 is shown as 3:05.
            string tempStr = qMin.ToString();
            if (qMin < 10)
            {
                tempStr = "0" + tempStr;
            }
            if (isAfter)
            {
                text_time_e.text = "What time is\n<color=red>" + qMin2 +  " minutes</color>\n<color=blue>after</color> " + qHour + ":" + tempStr + " ?";
            }
            else
            {
                text_time_e.text = "What time is\n<color=red>" + qMin2 + " minutes</color>\n<color=orange>before</color> " + qHour + ":" + tempStr + " ?";
            }

        }
    }
    public void hideTime()
    {
        talkBox.SetActive(false);
    }

    /// <summary>
    /// Random.Range(0, 20) gives 0 to 19, and only 0 and 10 pass, so the eye-closing trigger fires
    /// one time in ten.
    /// </summary>
    public void checkAnime_IdleCloseEye()
    {
        if (Random.Range(0, 20) % 10 == 0)
        {
            setAnim("ClosingEyes");
        }
    }

    /// <summary>
    /// Reloads score and count from ScoreRecord for the current level; level must have been set by
    /// StartQuestion first, since level 0 would give index -1.
    /// </summary>
    public void UpdateScoreBoard()
    {
        score = Manager_Game.Instance.ScoreRecord[questionType - 1, (level - 1), 0];
		curQuestion = Manager_Game.Instance.ScoreRecord[questionType - 1, (level - 1), 1];
        ScoreBoard.GetComponent<Controller_Score_Question>().SetScore(score, curQuestion);
    }

}
