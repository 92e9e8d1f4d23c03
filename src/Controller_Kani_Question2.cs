/*
 * Runs a set-the-clock quiz: the character shows a target time, the player drags the clock hands
 * to match it, and tapping the character moves things along. StartQuestion loads this quiz's saved
 * score and question count for the level from Manager_Game.ScoreRecord. After a short delay it
 * picks a time and opens with either the intro or the question. Each tap in OnMouseDown picks a
 * step from curStatus and passes it to Speak, which updates text, voice, animation and curStatus
 * for the next tap. The target time is stored on Controller_Question_Clock, and the CHECK step
 * compares it with that clock's hands, updates the record and saves it.
 */
using System;
using TMPro;
using UnityEngine;

public class Controller_Kani_Question2 : MonoBehaviour
{
	/// <summary>
	/// Index of this quiz in ScoreRecord's first dimension, used as questionType - 1.
	/// </summary>
	private int questionType = 2;

	/// <summary>
	/// Misses in a row after which a wrong answer in Japanese leads to the hint step instead of a
	/// retry.
	/// </summary>
	private int maxMiss = 3;

	/// <summary>
	/// Current step of the tap sequence. It stays empty until DeleyStart calls Speak, so earlier
	/// taps only close the response signs.
	/// </summary>
	private string curStatus = string.Empty;

	protected static Controller_Kani_Question2 instance;

	public GameObject ScoreBoard;

	private GameObject talkBox;

	private TextMeshProUGUI text_time;

	private TextMeshProUGUI text_time_e;

	private int curQuestion;

	private int score;

	private int level;

	private int curMiss;

	private int qHour;

	private int qMin;

	/// <summary>
	/// Hour of the previous target, kept so that consecutive questions never share an hour.
	/// </summary>
	private int preHour;

	private GameObject Tap_TARGET;

	/// <summary>
	/// Finds the scene's instance on first access. If there is none, it logs an error and returns
	/// null.
	/// </summary>
	public static Controller_Kani_Question2 Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (Controller_Kani_Question2)FindObjectOfType(typeof(Controller_Kani_Question2));
				if (instance == null)
				{
					Debug.LogError("Controller_Kani_Question2 Instance Error");
				}
			}
			return instance;
		}
	}

	private void Awake()
	{
		// The child paths are fixed. The target time read from the clock here is overwritten by
		// SetQuestionTime.
		this.talkBox = base.transform.Find("TimeDisp").gameObject;
		this.text_time = base.transform.Find("TimeDisp/text_time").GetComponent<TextMeshProUGUI>();
		this.text_time_e = base.transform.Find("TimeDisp/text_time_e").GetComponent<TextMeshProUGUI>();
		this.Tap_TARGET = base.transform.Find("TapTarget").gameObject;
		this.qHour = Controller_Question_Clock.Instance.qHour;
		this.qMin = Controller_Question_Clock.Instance.qMin;
	}

	private void Start()
	{
		if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
		{
			this.text_time.enabled = true;
			this.text_time_e.enabled = false;
			this.text_time.text = string.Empty;
		}
		else
		{
			this.text_time_e.enabled = true;
			this.text_time.enabled = false;
			this.text_time_e.text = string.Empty;
		}
	}

	public void StartQuestion()
	{
		// Slot 0 of the [type, level] record is the score and slot 1 is the count of questions
		// asked. Level must be 1 or higher so that level - 1 is a valid index.
		this.level = UI_Clock_Question.Instance.QuestionLevel;
		this.score = Manager_Game.Instance.ScoreRecord[this.questionType - 1, this.level - 1, 0];
		this.curQuestion = Manager_Game.Instance.ScoreRecord[this.questionType - 1, this.level - 1, 1];
		this.curMiss = 0;
		this.ScoreBoard.GetComponent<Controller_Score_Question>().SetScore(this.score, this.curQuestion);
		base.StartCoroutine(this.DeleyStart());
	}

	private System.Collections.IEnumerator DeleyStart()
	{
		yield return new WaitForSeconds(0.1f);
		this.SetQuestionTime();
		// A resumed run, with a count above zero, skips the two intro lines.
		if (this.curQuestion > 0)
		{
			this.Speak("QUESTION");
		}
		else
		{
			this.Speak("START1");
		}
	}

	private void SetQuestionTime()
	{
		// Hides any hint hands left over from an earlier ANSWER step.
		Hand_Hour_Question_Hint.Instance.hide();
		Hand_Min_Question_Hint.Instance.hide();
		// Range's int upper bound is exclusive, so hours run 1 to 12. Level 1 uses whole hours,
		// level 2 a ten-minute step from 0 to 50 (Range(0, 6) gives 0 to 5, times 10), and level 3
		// any minute from 0 to 59.
		if (this.level == 1)
		{
			this.qHour = UnityEngine.Random.Range(1, 13);
			this.qMin = 0;
		}
		else if (this.level == 2)
		{
			this.qHour = UnityEngine.Random.Range(1, 13);
			this.qMin = UnityEngine.Random.Range(0, 6) * 10;
		}
		else if (this.level == 3)
		{
			this.qHour = UnityEngine.Random.Range(1, 13);
			this.qMin = UnityEngine.Random.Range(0, 60);
		}
		// After the first question, a repeated hour is drawn again by recursion, which also
		// redraws the minute. For example, after 3:20 a new draw of 3:40 is thrown away. preHour
		// changes only once a different hour is found.
		if (this.curQuestion > 0 && this.preHour == this.qHour)
		{
			Debug.Log("SetQuestionTime()_Again");
			this.SetQuestionTime();
		}
		else
		{
			this.preHour = this.qHour;
		}
		// Stores the target on the clock object, the same place Awake reads it from.
		Controller_Question_Clock.Instance.qHour = this.qHour;
		Controller_Question_Clock.Instance.qMin = this.qMin;
	}

	public void OnMouseDown()
	{
		// Every tap closes the response and tap signs before acting on the step.
		Controller_Question_Response.Instance.Close_Response();
		Controller_Question_Response.Instance.Close_SignTap();
		// START1 leads to START2 and START2 to QUESTION, each with a sound effect. A tap during
		// QUESTION or CHECK grades the hands, and a tap during ANSWER shows the hint.
		if (this.curStatus == "START1")
		{
			this.Speak("START2");
			Manager_Sounds.Instance.PlaySE(6);
		}
		else if (this.curStatus == "START2")
		{
			this.Speak("QUESTION");
			Manager_Sounds.Instance.PlaySE(6);
		}
		else if (this.curStatus == "QUESTION")
		{
			this.Speak("CHECK");
		}
		else if (this.curStatus == "CHECK")
		{
			this.Speak("CHECK");
		}
		else if (this.curStatus == "ANSWER")
		{
			this.Speak("ANSWER");
		}
	}

	private void Speak(string STATUS)
	{
		switch (STATUS)
		{
		case "START1":
			Controller_Question_Response.Instance.Show_SignTap(this.Tap_TARGET, 1f);
			if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
			{
				this.text_time.enabled = true;
				this.text_time_e.enabled = false;
				this.text_time.text = "いまから ボクが\nじこくを しゃべるから\n(ここをタップ)";
			}
			else
			{
				this.text_time_e.enabled = true;
				this.text_time.enabled = false;
				this.text_time_e.text = "Now, I will say\nthe time,\n(Tap here to next)";
			}
			this.curStatus = STATUS;
			break;
		case "START2":
			Controller_Question_Response.Instance.Show_SignTap(this.Tap_TARGET, 0.5f);
			if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
			{
				this.text_time.enabled = true;
				this.text_time_e.enabled = false;
				this.text_time.text = "とけいの はりを\n あわせてね。\n(ここをタップ)";
			}
			else
			{
				this.text_time_e.enabled = true;
				this.text_time.enabled = false;
				this.text_time_e.text = "Set the hands\nof the clock.\n(Tap here to next)";
			}
			this.curStatus = STATUS;
			break;
		case "QUESTION":
			// The counter wraps after 100 questions and the score resets with it. The reset
			// reaches ScoreRecord only when the next CHECK writes it.
			if (this.curQuestion >= 100)
			{
				this.curQuestion = 0;
				this.score = 0;
			}
			SA.Analytics.Google.Manager.Client.SendEventHit("Qt:2_Lv:" + this.level + "_Qn:" + this.curQuestion + "_Disp", "button", "Scene_Question", 1, false);
			this.setAnim("Idle");
			if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
			{
				Manager_Sounds.Instance.sayTimeQuestion("stop");
			}
			else
			{
				Manager_Sounds.Instance.sayTimeQuestion_Eng("stop");
			}
			// Any voice still playing is stopped before the new time is shown and its hour is
			// voiced.
			Manager_Sounds.Instance.StopVoice();
			this.showTime();
			if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
			{
				Manager_Sounds.Instance.sayTimeQuestion("hour");
			}
			else
			{
				Manager_Sounds.Instance.sayTimeQuestion_Eng("hour");
			}
			this.curStatus = STATUS;
			break;
		case "CHECK":
		{
			if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
			{
				Manager_Sounds.Instance.sayTimeQuestion("stop");
			}
			else
			{
				Manager_Sounds.Instance.sayTimeQuestion_Eng("stop");
			}
			Manager_Sounds.Instance.StopVoice();
			Controller_Question_Response.Instance.Show_SignTap(this.Tap_TARGET, 1f);
			// Folds the clock's hour into 1 to 12 to match qHour, so 13 becomes 1, 0 becomes 12
			// and 12 stays 12.
			int clockHour = Controller_Question_Clock.Instance.now_h;
			if (clockHour > 12)
			{
				clockHour -= 12;
			}
			if (clockHour == 0)
			{
				clockHour = 12;
			}
			// Every check counts as a question, right or wrong. The count and current score are
			// stored before grading, and a correct answer stores the raised score again below.
			this.curQuestion++;
			Debug.Log("questionType:" + this.questionType + ", level:" + this.level + ", curQuestion:" + this.curQuestion);
			Manager_Game.Instance.ScoreRecord[this.questionType - 1, this.level - 1, 1] = this.curQuestion;
			Manager_Game.Instance.ScoreRecord[this.questionType - 1, this.level - 1, 0] = this.score;
			// Only an exact match of both hour and minute counts as correct.
			if (this.qHour == clockHour && this.qMin == Controller_Question_Clock.Instance.now_m)
			{
				SA.Analytics.Google.Manager.Client.SendEventHit("Qt:2_Lv:" + this.level + "_Qn:" + this.curQuestion + "_Good", "button", "Scene_Question", 1, false);
				this.score++;
				Debug.Log("questionType:" + this.questionType + ", level:" + this.level + ", score:" + this.score);
				Manager_Game.Instance.ScoreRecord[this.questionType - 1, this.level - 1, 0] = this.score;
				this.ScoreBoard.GetComponent<Controller_Score_Question>().SetScore(this.score, this.curQuestion);
				this.setAnim("Glad");
				this.curMiss = 0;
				if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
				{
					// Range(1, 4) gives 1 to 3, choosing one of three message and voice pairs.
					int pick = UnityEngine.Random.Range(1, 4);
					int voiceId = 0;
					string message = string.Empty;
					switch (pick)
					{
					case 1:
						message = "あたり！\n(ここをタップで\nつぎのもんだい)";
						voiceId = 2;
						break;
					case 2:
						message = "やったね！\n(ここをタップで\nつぎのもんだい)";
						voiceId = 7;
						break;
					case 3:
						message = "いえ〜い！\n(ここをタップで\nつぎのもんだい)";
						voiceId = 8;
						break;
					default:
						message = "あたり！\n(ここをタップで\nつぎのもんだい)";
						voiceId = 3;
						break;
					}
					this.text_time.enabled = true;
					this.text_time_e.enabled = false;
					this.text_time.text = message;
					Manager_Sounds.Instance.PlayVoice(voiceId);
				}
				else
				{
					this.text_time_e.enabled = true;
					this.text_time.enabled = false;
					this.text_time_e.text = "Great!\n(Tap here to\n next question)";
					Manager_Sounds.Instance.PlayVoice_Eng(3);
				}
				Controller_Question_Response.Instance.Show_Response("Great");
				// A new target is picked at once, and START2 makes the next tap go to QUESTION to
				// announce it.
				this.SetQuestionTime();
				this.curStatus = "START2";
			}
			else
			{
				SA.Analytics.Google.Manager.Client.SendEventHit("Qt:2_Lv:" + this.level + "_Qn:" + this.curQuestion + "_Bad", "button", "Scene_Question", 1, false);
				this.setAnim("Sad");
				// curMiss is not reset on a miss, so once it reaches maxMiss every further miss
				// leads to ANSWER until a correct answer clears it.
				this.curMiss++;
				// The score has not changed but the count has, so the board is redrawn.
				this.ScoreBoard.GetComponent<Controller_Score_Question>().SetScore(this.score, this.curQuestion);
				if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
				{
					int missPick = UnityEngine.Random.Range(1, 4);
					int missVoiceId = 0;
					string missMessage = string.Empty;
					switch (missPick)
					{
					case 1:
						missMessage = "あわてないで\nゆっくりかんがえて\n(ここをタップ)";
						missVoiceId = 3;
						break;
					case 2:
						missMessage = "あれ〜？\n(ここをタップ)";
						missVoiceId = 4;
						break;
					case 3:
						missMessage = "もうちょっと\nがんばろう\n(ここをタップ)";
						missVoiceId = 5;
						break;
					default:
						missMessage = "あわてないで\nゆっくりかんがえて\n(ここをタップ)";
						missVoiceId = 3;
						break;
					}
					this.text_time.enabled = true;
					this.text_time_e.enabled = false;
					this.text_time.text = missMessage;
					Manager_Sounds.Instance.PlayVoice(missVoiceId);
				}
				else
				{
					this.text_time_e.enabled = true;
					this.text_time.enabled = false;
					this.text_time_e.text = "Try a bit more\n(Tap here to retry)";
					Manager_Sounds.Instance.PlayVoice_Eng(4);
				}
				Controller_Question_Response.Instance.Show_Response("Sad");
				// Only the Japanese path can reach ANSWER. On a miss in either language no new
				// time is picked, so START2 leads back to the same target.
				if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
				{
					if (this.curMiss >= this.maxMiss)
					{
						this.curStatus = "ANSWER";
					}
					else
					{
						this.curStatus = "START2";
					}
				}
				else
				{
					this.curStatus = "START2";
				}
			}
			// Passes the whole ScoreRecord array to ES3.Save under the key "ScoreRecord" after
			// every check.
			ES3.Save<int[,,]>("ScoreRecord", Manager_Game.Instance.ScoreRecord);
			break;
		}
		case "ANSWER":
			SA.Analytics.Google.Manager.Client.SendEventHit("Qt:2_Lv:" + this.level + "_Qn:" + this.curQuestion + "_Hint", "button", "Scene_Question", 1, false);
			this.setAnim("Idle");
			Manager_Sounds.Instance.StopVoice();
			if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
			{
				this.text_time.enabled = true;
				this.text_time_e.enabled = false;
				// The target is shown in red by rich-text color tags.
				this.text_time.text = "<color=red>" + this.qHour + "じ " + this.qMin + "ふん</color>のヒント\nはりを あわせて\nここをタップ！";
				Manager_Sounds.Instance.PlayVoice(6);
			}
			else
			{
				this.text_time_e.enabled = true;
				this.text_time.enabled = false;
				this.text_time_e.text = "Hint is";
			}
			// The hint hands show the target. Status becomes CHECK, so the next tap grades the
			// player's hands again.
			Hand_Hour_Question_Hint.Instance.setTime(this.qHour, this.qMin);
			Hand_Min_Question_Hint.Instance.setTime(this.qMin);
			this.curStatus = "CHECK";
			break;
		}
	}

	public void Show_SignTap()
	{
		Controller_Question_Response.Instance.Show_SignTap(this.Tap_TARGET, 1f);
	}

	public void setAnim(string STATUS)
	{
		// Fires a trigger on this object's Animator; this code uses Idle, Glad, Sad and
		// ClosingEyes.
		base.GetComponent<Animator>().SetTrigger(STATUS);
	}

	private void showTime()
	{
		this.talkBox.SetActive(true);
		Debug.Log("showTime():edited_h(qHour%12):" + this.qHour);
		if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
		{
			this.text_time.enabled = true;
			this.text_time_e.enabled = false;
			this.text_time.text = "<color=red>" + this.qHour + "じ " + this.qMin + "ふん</color>\nはりを あわせたら\nここをタップ！";
		}
		else
		{
			this.text_time_e.enabled = true;
			this.text_time.enabled = false;
			string minText = this.qMin.ToString();
			// Pads minutes to two digits, so 5 becomes 05 and shows 7:05. The Japanese text shows
			// minutes without padding.
			if (this.qMin < 10)
			{
				minText = "0" + minText;
			}
			this.text_time_e.text = "<color=red>" + this.qHour + ":" + minText + "</color>\nTap here after\nsetting hands!";
		}
	}

	public void hideTime()
	{
		// Hides the talk box with both text fields; showTime makes it visible again.
		this.talkBox.SetActive(false);
	}

	public void checkAnime_IdleCloseEye()
	{
		// Range(0, 20) gives 0 to 19, and only 0 and 10 pass, so the eyes close on about one call
		// in ten.
		if (UnityEngine.Random.Range(0, 20) % 10 == 0)
		{
			this.setAnim("ClosingEyes");
		}
	}

	public void UpdateScoreBoard()
	{
		// Reloads score and count from ScoreRecord using the level set by StartQuestion, then
		// redraws the board.
		this.score = Manager_Game.Instance.ScoreRecord[this.questionType - 1, this.level - 1, 0];
		this.curQuestion = Manager_Game.Instance.ScoreRecord[this.questionType - 1, this.level - 1, 1];
		this.ScoreBoard.GetComponent<Controller_Score_Question>().SetScore(this.score, this.curQuestion);
	}
}
