/*
 * Runs a multiple-choice clock-reading quiz: it picks a time for the current level, sets the clock
 * hands, fills four answer buttons and grades the one tapped. StartQuestion loads the saved score
 * and attempt count for this question type and level from Manager_Game.ScoreRecord, then after a
 * short delay shows either the intro prompts or a question. Taps on the object go through
 * OnMouseDown, which moves curStatus from START1 to START2 to QUESTION. CheckAnswer grades a
 * button, writes the result back to ScoreRecord, saves it with ES3 and sets curStatus to START2,
 * so the next tap asks a new question. Every text step picks the Japanese or English label by
 * device language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
public class Controller_Kani_Question1 : MonoBehaviour
{
    protected static Controller_Kani_Question1 instance;
    /// <summary>
    /// Lazy singleton lookup: the first access searches the scene with FindObjectOfType and caches
    /// the result; if none exists it logs an error and returns null.
    /// </summary>
    public static Controller_Kani_Question1 Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Kani_Question1)FindObjectOfType(typeof(Controller_Kani_Question1));

                if (instance == null)
                {
                    Debug.LogError("Controller_Kani_Question1 Instance Error");
                }
            }

            return instance;
        }
    }

	//--------
	private GameObject talkBox;
	/// <summary>
	/// text_time holds Japanese text and text_time_e English text; each text step enables one and
	/// disables the other.
	/// </summary>
	private TextMeshProUGUI text_time;
	private TextMeshProUGUI text_time_e;


    /// <summary>
    /// AnswerBtns and AnswerBtnTexts are indexed in step with the four entries of AnswerTexts, so
    /// button i shows AnswerTexts[i].
    /// </summary>
    public GameObject[] AnswerBtns;
    public TextMeshProUGUI[] AnswerBtnTexts;

    private int curQuestion;//取り組んだ問題の数
    private int score;      //得点
    private int curMiss;    //ミスの回数

    /// <summary>
    /// Fixed at 1; questionType-1 and level-1 pick the ScoreRecord slot, whose last index is 0 for
    /// score and 1 for attempt count.
    /// </summary>
    private int questionType = 1;
    private int level = 1;
    private int maxMiss = 3;

    //--------
    private int[] HourList = new int[12] { 1,2,3,4,5,6,7,8,9,10,11,12 };
    /// <summary>
    /// Only multiples of ten, used as minute choices at level 2.
    /// </summary>
    private int[] Min10List = new int[5] { 10, 20, 30, 40, 50 };
    /// <summary>
    /// Minutes 1 to 59 with 0 and every multiple of ten removed, used at level 3.
    /// </summary>
    private int[] MinList = new int[54] { 1,2,3,4,5,6,7,8,9,11,12,13,14,15,16,17,18,19,21,22,23,24,25,26,27,28,29,31,32,33,34,35,36,37,38,39,41,42,43,44,45,46,47,48,49,51,52,53,54,55,56,57,58,59};
    /// <summary>
    /// Four answer strings; before shuffling, entry 0 is always the correct time.
    /// </summary>
    private string[] AnswerTexts = new string[4];
    private int qMin;
    private int qHour;
    /// <summary>
    /// Index of the button holding the correct answer after the shuffle.
    /// </summary>
    private int CorrectBtnNum;
    /// <summary>
    /// Set when a question is shown and cleared on the first CheckAnswer, so only one answer per
    /// question is graded.
    /// </summary>
    private bool isAnswerGo;

    /// <summary>
    /// Current dialogue step (START1, START2, QUESTION, CHECK or ANSWER) read by OnMouseDown to
    /// choose the next step.
    /// </summary>
    private string curStatus = string.Empty;

    public GameObject ScoreBoard;

    /// <summary>
    /// Text of the correct answer, captured by ShuffleStringArray and shown on a wrong answer.
    /// </summary>
    private string answer = string.Empty;
    private GameObject Tap_TARGET;

    private void Awake()
    {
        // The child paths TimeDisp, TimeDisp/text_time, TimeDisp/text_time_e and TapTarget must
        // exist under this object.
        talkBox = this.transform.Find("TimeDisp").gameObject;
        text_time = this.transform.Find("TimeDisp/text_time").GetComponent<TextMeshProUGUI>();
        text_time_e = this.transform.Find("TimeDisp/text_time_e").GetComponent<TextMeshProUGUI>();
        Tap_TARGET = this.transform.Find("TapTarget").gameObject;

        // Starts from the time held by Controller_Question_Clock; SetQuestionTime replaces it when
        // a question is asked.
        qHour = Controller_Question_Clock.Instance.qHour;
        qMin = Controller_Question_Clock.Instance.qMin;

    }

    void Start()
    {
        // Shows the empty label for the device language and hides all answer buttons until a
        // question is asked.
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

        HideBtns();
    }

    public void HideBtns()
    {
        for (int i = 0; i < AnswerBtns.Length; i++)
        {
            AnswerBtns[i].SetActive(false);
        }
    }

    /// <summary>
    /// Reads the level from the UI, so it must be called after the level is chosen; level and
    /// values 1 to 3 must fit ScoreRecord's bounds.
    /// </summary>
    public void StartQuestion()
    {
        level = UI_Clock_Question.Instance.QuestionLevel;

        score = Manager_Game.Instance.ScoreRecord[questionType-1,level-1,0];
        curQuestion = Manager_Game.Instance.ScoreRecord[questionType-1,level-1,1];

        Debug.Log("Start():questionType:" + questionType + ", level:" + level + ", score:" + score + ", curQuestion:" + curQuestion);

        ScoreBoard.GetComponent<Controller_Score_Question>().SetScore(score, curQuestion);

		// The delayed start decides between the intro and a question using the curQuestion just
		// loaded.
		StartCoroutine(DeleyStart());

    }

	IEnumerator DeleyStart()
	{
        
        yield return new WaitForSeconds(0.1f);
 
        // A record with any attempts skips the two intro prompts and goes straight to a question.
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
    /// Shuffles in place by swapping each index with a random index from the whole array; Unity's
    /// int Random.Range excludes the upper bound, so r is 0 to Length-1. The same array object is
    /// returned.
    /// </summary>
    int[] ShuffleIntArray(int[] Array)
    {
        for (int i = 0; i < Array.Length; ++i)
        {
            int tmp = Array[i];
            int r = Random.Range(0, Array.Length);

            Array[i] = Array[r];
            Array[r] = tmp;
        }

        return Array;
    }

    string[] ShuffleStringArray(string[] Array)
    {
        // Recording entry 0 before shuffling keeps the correct answer text, since SetQuestionTime
        // always puts the right time at index 0.
        answer = Array[0];
        for (int i = 0; i < Array.Length; ++i)
        {
            string tmp = Array[i];
            int r = Random.Range(0, Array.Length);

            Array[i] = Array[r];
            Array[r] = tmp;
        }

        return Array;
    }

    /// <summary>
    /// Builds the four choices from the first four entries of the shuffled hour list (and minute
    /// list), so the correct time is entry 0 and the three wrong times use different hours. Example
    /// at level 2 in English: HourList starting 7,2,11,4 and Min10List starting 30,10,50,20 gives
    /// 7:30 as the correct answer plus 2:10, 11:50 and 4:20. Other levels leave qMin and
    /// AnswerTexts as they were.
    /// </summary>
    void SetQuestionTime()
    {
        HourList = ShuffleIntArray(HourList);
        qHour = HourList[0];
        
		int lvl = UI_Clock_Question.Instance.QuestionLevel;
		// Level 1 asks whole hours only, so qMin is 0.
		if(lvl == 1){

			qMin = 0;

			for(int i=0; i < AnswerTexts.Length ; i++)
			{
				if(Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
				{
				  AnswerTexts[i] = HourList[i]+"じ";
				}else{
					AnswerTexts[i] = HourList[i]+":00";
				}
			}
		}else if (lvl == 2)
		{
			Min10List = ShuffleIntArray(Min10List);
			qMin = Min10List[0];

			for(int i=0; i < AnswerTexts.Length ; i++)
			{
				if(Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
				{
					AnswerTexts[i] = HourList[i]+"じ "+Min10List[i]+"ふん";
				}else{
					AnswerTexts[i] = HourList[i]+":"+Min10List[i];

				}
			}
		}
		else if (lvl == 3)
        {
			MinList = ShuffleIntArray(MinList);
			qMin = MinList[0];

			for (int i = 0; i < AnswerTexts.Length; i++)
			{
				if(Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
				{
					AnswerTexts[i] = HourList[i] + "じ " + MinList[i] + "ふん";
				}else{
					// Pads minutes below 10 in English, so 3 minutes past 5 shows as 5:03; level 2
					// minutes are always two digits.
					string minText = (MinList[i] < 10) ? "0" + MinList[i] : "" + MinList[i];
					AnswerTexts[i] = HourList[i] + ":" + minText;
				}
			}
        }

        AnswerTexts = ShuffleStringArray(AnswerTexts);

        // The hours are distinct, so the four strings differ and exactly one matches answer.
        for (int i = 0; i < AnswerTexts.Length; i++)
        {
            if (AnswerTexts[i] == answer)
            {
                CorrectBtnNum = i;
                Debug.Log("CorrectBtnNum:" + CorrectBtnNum);
            }
        }

        // Assumes AnswerBtnTexts has no more than four entries, the size of AnswerTexts.
        for (int i = 0; i < AnswerBtnTexts.Length; i++)
        {
            AnswerBtnTexts[i].text = AnswerTexts[i];
        }
    }


    public void OnMouseDown()
    {
		// Any tap first closes the previous response and tap sign.
		Controller_Question_Response.Instance.Close_Response();
		Controller_Question_Response.Instance.Close_SignTap();
		switch (curStatus)
		{
			case "START1"://問題スタート 「数えるだけ」
				Speak("START2");
				Manager_Sounds.Instance.PlaySE(6);
				break;
			case "START2"://問題スタート　「応用」
				Speak("QUESTION");
				Manager_Sounds.Instance.PlaySE(6);
				break;
			// Speak has no branch for CHECK or ANSWER, so taps in these states change nothing; a
			// question is left through CheckAnswer.
			case "QUESTION":
				Speak("CHECK");
				break;
			case "CHECK":
				Speak("CHECK");
				break;
			case "ANSWER":
				Speak("ANSWER");
				break;

			default:
				break;
		}
    }

    void Speak(string STATUS)
    {
       int lvl = UI_Clock_Question.Instance.QuestionLevel;  //現在のレベルをUIから取得
		switch (STATUS)
		{
			case "START1":
				Controller_Question_Response.Instance.Show_SignTap(Tap_TARGET,1f);
				if(Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
				{
					text_time.enabled = true;
					text_time_e.enabled = false;
				text_time.text = "いまから とけいの\nじこくを みせるから\n(ここをタップ)";
				}else{
					text_time_e.enabled = true;
					text_time.enabled = false;
				text_time_e.text = "Now, I will show\nthe time,\n(Tap here to next)";
				}
                curStatus = STATUS;
				break;
			case "START2":
				Controller_Question_Response.Instance.Show_SignTap(Tap_TARGET,0.5f);

				if(Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
				{
				text_time.enabled = true;
				text_time_e.enabled = false;
				text_time.text = "ただしい じこくを\nボタンで えらんでね。\n(ここをタップ)";
				}else{
					text_time_e.enabled = true;
					text_time.enabled = false;
					text_time_e.text = "Select the\nright time\n(Tap here to next)";
				}
                curStatus = STATUS;
				break;

			case "QUESTION":
                // After 100 attempts the local count and score restart at zero; ScoreRecord takes
                // the new values on the next CheckAnswer.
                if (curQuestion >= 100)
			    {
			        curQuestion = 0;
			        score = 0;
			    }
				SA.Analytics.Google.Manager.Client.SendEventHit("Qt:1_Lv:"+lvl+ "_Qn:" + curQuestion + "_Disp", "button", "Scene_Question", 1, false);

                // The new time must be chosen before the hands are set from qHour and qMin.
                SetQuestionTime();
                setAnim("Idle");
                if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
                {
                    Manager_Sounds.Instance.sayTimeQuestion("stop");
                }else{
                    Manager_Sounds.Instance.sayTimeQuestion_Eng("stop");
                }
                Manager_Sounds.Instance.StopVoice();

                // Buttons are shown only here; CheckAnswer hides them again.
                for (int i = 0; i < AnswerBtns.Length; i++)
                {
                    AnswerBtns[i].SetActive(true);
                }
                Hand_Hour_Question1.Instance.setTime(qHour, qMin);
                Hand_Min_Question1.Instance.setTime(qMin);
                talkBox.SetActive(true);

                Debug.Log("showTime():edited_h(qHour%12):" + qHour);

				if(Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
				{
				text_time.enabled = true;
				text_time_e.enabled = false;
				text_time.text = "いま なんじ？\nただしい じこくの\nボタンをタップ！";
				}else{
					text_time_e.enabled = true;
					text_time.enabled = false;
					text_time_e.text = "What time\nis it now?\n(Tap the button)";
				}
                Manager_Sounds.Instance.PlaySE(7);


                // Opens answering only after the buttons and clock are ready.
                isAnswerGo = true;

                curStatus = STATUS;
                break;
            default:
                break;
        }
    }

    public void CheckAnswer(int NUM)
    {
        // Drops repeat taps once a question has been graded.
        if (!this.isAnswerGo) return;
        this.isAnswerGo = false;
        int lvl = UI_Clock_Question.Instance.QuestionLevel;


        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            Manager_Sounds.Instance.sayTimeQuestion("stop");
        }else{
            Manager_Sounds.Instance.sayTimeQuestion_Eng("stop");
        }
        Manager_Sounds.Instance.StopVoice();
        Controller_Question_Response.Instance.Show_SignTap(Tap_TARGET,0.5f);

        // The attempt is counted and stored before grading, so a correct tap takes score 5,
        // attempts 9 to score 6, attempts 10.
        curQuestion++;
        Debug.Log("questionType:" + questionType + ", level:" + lvl + ", curQuestion:" + curQuestion);
        
        Manager_Game.Instance.ScoreRecord[questionType-1,lvl-1,1] = curQuestion;
        Manager_Game.Instance.ScoreRecord[questionType-1,lvl-1,0] = score;


        if (CorrectBtnNum == NUM)
        {
            SA.Analytics.Google.Manager.Client.SendEventHit("Qt:1_Lv:"+lvl+ "_Qn:" + curQuestion + "_Good", "button", "Scene_Question", 1, false);
            score++;
            Debug.Log("questionType:" + questionType + ", level:" + lvl + ", score:" + score);

            Manager_Game.Instance.ScoreRecord[questionType-1,lvl-1,0] = score;

            setAnim("Glad");
            curMiss = 0;

				if(Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
				{
    				// Unity's int Random.Range(1, 4) returns 1, 2 or 3, picking one of the three
    				// cheers and its voice clip.
    				int rand = Random.Range(1, 4);
    				int Kani_Voice;

    				string talkText = string.Empty;
    				switch (rand)
    				{
    					case 1:
    						talkText = "あたり！\n(ここをタップで\nつぎのもんだい)";
    						Kani_Voice = 2;
    						break;
    					case 2:
    						talkText = "やったね！\n(ここをタップで\nつぎのもんだい)";
    						Kani_Voice = 7;
    						break;
    					case 3:
    						talkText = "いえ〜い！\n(ここをタップで\nつぎのもんだい)";
    						Kani_Voice = 8;
    						break;
    					default:
    						talkText = "あたり！\n(ここをタップで\nつぎのもんだい)";
    						Kani_Voice = 3;
    						break;
    				}
    				text_time.enabled = true;
    				text_time_e.enabled = false;
    				text_time.text = talkText;
                    Manager_Sounds.Instance.PlayVoice(Kani_Voice);
                }else{
                    text_time_e.enabled = true;
                    text_time.enabled = false;
                    text_time_e.text = "Great!\n(Tap here to\n next question)";
                    Manager_Sounds.Instance.PlayVoice_Eng(3);
				}
            Controller_Question_Response.Instance.Show_Response("Great");

            // Both outcomes return to START2, so the next tap on the object asks the next
            // question.
            curStatus = "START2";
        }
        else
        {
            SA.Analytics.Google.Manager.Client.SendEventHit("Qt:1_Lv:"+lvl+ "_Qn:" + curQuestion + "_Bad", "button", "Scene_Question", 1, false);
            setAnim("Sad");
            curMiss++;

				if(Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
				{
				text_time.enabled = true;
				text_time_e.enabled = false;
				// Shows the correct answer captured before the shuffle.
				text_time.text = "こたえは、" + answer + "\n(ここをタップで\nつぎのもんだい)";
                Manager_Sounds.Instance.PlayVoice(4);
				}else{
					text_time_e.enabled = true;
					text_time.enabled = false;
					text_time_e.text = "Answer is " + answer + "\n(Tap here to\n next question)";
					Manager_Sounds.Instance.PlaySE(8);
				}
            Controller_Question_Response.Instance.Show_Response("Sad");


            curStatus = "START2";
        }

        ScoreBoard.GetComponent<Controller_Score_Question>().SetScore(score, curQuestion);
        // Persists the whole ScoreRecord array under the key ScoreRecord after every graded
        // answer.
        ES3.Save<int[,,]>("ScoreRecord",Manager_Game.Instance.ScoreRecord);

        // Hides all buttons, then shows only the correct one so the player sees which was right.
        for (int i = 0; i < AnswerBtns.Length; i++)
        {
            AnswerBtns[i].SetActive(false);
        }
        AnswerBtns[CorrectBtnNum].SetActive(true);
    }

	public void Show_SignTap()
	{
		Controller_Question_Response.Instance.Show_SignTap(Tap_TARGET,1.0f);
	}

    public void setAnim(string STATUS)
    {
        GetComponent<Animator>().SetTrigger(STATUS);
    }

    /// <summary>
    /// NUM is not used; every button tap asks the sound manager to say the hour.
    /// </summary>
    public void TapButton(int NUM)
    {
		if(Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
		{
        Manager_Sounds.Instance.sayTimeQuestion("hour");
		}else{
			Manager_Sounds.Instance.sayTimeQuestion_Eng("hour");
		}
    }


    private void hideTime()
    {
        talkBox.SetActive(false);
    }

    public void checkAnime_IdleCloseEye()
    {
        int rand;
        // Random.Range(0, 20) gives 0 to 19, and only 0 and 10 pass rand % 10 == 0, so eyes close
        // on 2 of 20 calls.
        rand = Random.Range(0, 20);
        if (rand % 10 == 0)
        {
            setAnim("ClosingEyes");
        }
    }

    /// <summary>
    /// Uses the level field last set by StartQuestion (1 before that) to reload score and attempts
    /// for the scoreboard.
    /// </summary>
    public void UpdateScoreBoard()
    {
        score = Manager_Game.Instance.ScoreRecord[questionType - 1, level - 1, 0];
        curQuestion = Manager_Game.Instance.ScoreRecord[questionType - 1, level - 1, 1];

        ScoreBoard.GetComponent<Controller_Score_Question>().SetScore(score, curQuestion);
    }
}
