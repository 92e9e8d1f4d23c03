/*
 * Runs a three-layer menu for clock quizzes: layer 1 picks a question type, layer 2 picks a level,
 * and layer 3 shows that type's question panel and starts its controller. curLayer records the
 * layer on screen, and the back button reads it to choose where to return and what to tidy up.
 * Going back from layer 2 to layer 1 counts toward an interstitial ad, and that count is kept in
 * PlayerPrefs. The reset popup clears every score record at layer 1, or only the current type and
 * level otherwise, then saves with ES3.
 */
using DG.Tweening;
using SA.Analytics.Google;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class UI_Clock_Question : MonoBehaviour {
	protected static UI_Clock_Question instance;
	public GameObject QuestionSelect;
	public GameObject LevelSelect;
	public GameObject Question1;
	public GameObject Question2;
	public GameObject Question3;
	public GameObject ClockPlate1;
	public GameObject ClockPlate2;
	public GameObject ClockPlate3;

	GameObject Btn_Close;
	GameObject Btn_UpLayer;
	public GameObject Icon_QType;


	public TextMeshProUGUI Btn_Lv_1;
	public TextMeshProUGUI Btn_Lv_2;
	public TextMeshProUGUI Btn_Lv_3;
	public TextMeshProUGUI Btn_Qz_1;
	public TextMeshProUGUI Btn_Qz_2;
	public TextMeshProUGUI Btn_Qz_3;

	public GameObject Btn_DeleteScore;
	public TextMeshProUGUI Txt_DeleteScore;
	public GameObject Popup_CheckResetRecord;	

	/// <summary>
	/// Finds the first UI_Clock_Question in the scene on first use and caches it; if there is none,
	/// it logs an error and returns null.
	/// </summary>
	public static UI_Clock_Question Instance {
		get {
			if (instance == null) {
				instance = (UI_Clock_Question)FindObjectOfType (typeof(UI_Clock_Question));
				if (instance == null) {
					Debug.LogError ("UI_Clock_Question Instance Error");
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Holds 1 for type select, 2 for level select or 3 for a running question; OnBtnUpLayer,
	/// Open_Popup_CheckResetRecord and ResetRecord all branch on it.
	/// </summary>
	int curLayer;
	public int QuestionType = 1;
	public int QuestionLevel = 1;
	float minSize_Plate = 0.4f;
	float minSize_FreeLock = 0.5f;
	float duration =0.3f;
	Vector2 initPos_ClockPlate;

    public GameObject IconType;

    /// <summary>
    /// Counts returns from level select to type select across sessions: it is loaded in Awake and
    /// saved on each such return.
    /// </summary>
    int interstitial_count;



	void Awake(){
		Btn_Close = GameObject.Find ("Btn_Close");
		Btn_UpLayer = GameObject.Find ("Btn_UpLayer");
		// The reset popup starts hidden, so only Open_Popup_CheckResetRecord shows it.
		Popup_CheckResetRecord.SetActive (false);
		if( PlayerPrefs.HasKey("InterstitialCount")){
			interstitial_count = PlayerPrefs.GetInt("InterstitialCount");
		}
	}
	void Start(){
		// On screens no larger than 640x960, each panel and button moves 100 units down at once,
		// with duration 0, relative to where it already is; Btn_Close and Btn_UpLayer come from
		// the lookups in Awake.
		if(Screen.currentResolution.height<=960){
			if(Screen.currentResolution.width<=640){
				Question1.transform.DOLocalMoveY(-100f,0,false).SetRelative();
				Question2.transform.DOLocalMoveY(-100f,0,false).SetRelative();
				Question3.transform.DOLocalMoveY(-100f,0,false).SetRelative();
				QuestionSelect.transform.DOLocalMoveY(-100f,0,false).SetRelative();
				LevelSelect.transform.DOLocalMoveY(-100f,0,false).SetRelative();
				Btn_Close.transform.DOLocalMoveY(-100f,0,false).SetRelative();
				Btn_UpLayer.transform.DOLocalMoveY(-100f,0,false).SetRelative();
				Icon_QType.transform.DOLocalMoveY(-100f,0,false).SetRelative();
			}
		}
		Init ();
	}

	/// <summary>
	/// Returns to layer 1: it sets the labels for the device language, shows only the type
	/// selector, hides the back button and shows the reset button.
	/// </summary>
	public void Init(){
        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            Btn_Qz_1.text = "いま　なんじ？";
            Btn_Qz_2.text = "とけいのはりを\nあわせる";
            Btn_Qz_3.text = "これって　なんじ？";

            Txt_DeleteScore.text = "せいせきをリセット";
        }
        else
        {
            Btn_Qz_1.text = "What time\nis it now?";
            Btn_Qz_2.text = "Set the time\nwith hands";
            Btn_Qz_3.text = "What time\nis it?";

            Txt_DeleteScore.text = "Reset record";
        }

		curLayer = 1;

		QuestionSelect.SetActive(true);
		LevelSelect.SetActive(false);

		Question1.SetActive(false);
		Question2.SetActive(false);
		Question3.SetActive(false);

		Btn_UpLayer.SetActive(false);
		Btn_DeleteScore.SetActive(true);
		Controller_Kani_QuestionSelect.Instance.Speak();
	}

	/// <summary>
	/// Moves to layer 2 for TYPE. It is also the path back from a running question, because it
	/// hides all question panels.
	/// </summary>
	public void SetQuestionSelect( int TYPE ){
		Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);
		QuestionType = TYPE;
		curLayer =2;

        IconType.SetActive(true);

		Controller_Icon_QuestionType.Instance.SetType(TYPE);

		QuestionSelect.SetActive(false);
		LevelSelect.SetActive(true);

		Question1.SetActive(false);
		Question2.SetActive(false);
		Question3.SetActive(false);

		Btn_UpLayer.SetActive(true);
		Btn_DeleteScore.SetActive(false);
        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            Btn_Lv_1.text = "かんたん";
            Btn_Lv_2.text = "ふつう";
            Btn_Lv_3.text = "むずかしい";
        }
        else
        {
            Btn_Lv_1.text = "EASY";
            Btn_Lv_2.text = "NORMAL";
            Btn_Lv_3.text = "HARD";
        }
		Controller_Kani_LevelSelect.Instance.Speak();
	}

	/// <summary>
	/// Moves to layer 3. The analytics label joins type and level, for example "Qt:2_Lv:3_Start"
	/// for type 2 at level 3.
	/// </summary>
	public void SetLevelSelect(int LEVEL){
		Manager.Client.SendEventHit ("Qt:"+QuestionType+"_Lv:"+LEVEL+"_Start", "button", "Scene_Question", 1, false);
		Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);
		curLayer = 3;
		QuestionLevel = LEVEL;

		QuestionSelect.SetActive(false);
		LevelSelect.SetActive(false);
		Btn_DeleteScore.SetActive(true);
		Btn_UpLayer_Question.Instance.SetLevel(curLayer,QuestionLevel);

		// Type 4 has no panel field here, so it hides all three panels and starts only its
		// controller; any type outside 1–4 gets only the common steps above.
		switch(QuestionType){
		case 1:
			Question1.SetActive(true);
			Question2.SetActive(false);
			Question3.SetActive(false);
			Btn_UpLayer.SetActive(true);

			Controller_Kani_Question1.Instance.StartQuestion ();
			break;
		case 2:
			Question1.SetActive(false);
			Question2.SetActive(true);
			Question3.SetActive(false);
			Btn_UpLayer.SetActive(true);

			Controller_Kani_Question2.Instance.StartQuestion ();
			break;
		case 3:
			Question1.SetActive(false);
			Question2.SetActive(false);
			Question3.SetActive(true);
			Btn_UpLayer.SetActive(true);

			Controller_Kani_Question3.Instance.StartQuestion ();
			break;
		case 4:
			Question1.SetActive(false);
			Question2.SetActive(false);
			Question3.SetActive(false);
			Btn_UpLayer.SetActive(true);

			Controller_Kani_Question4.Instance.StartQuestion ();
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Goes up one layer: from 2 to 1 through Init, and from 3 to 2 through SetQuestionSelect. From
	/// layer 1 it runs SetQuestionSelect, but Init has already hidden the back button there.
	/// </summary>
	public void OnBtnUpLayer(){
		Manager.Client.SendEventHit ("UpLayer_Qt:"+QuestionType+"_Lv:"+QuestionLevel, "button", "Scene_Question", 1, false);
		Controller_Question_Response.Instance.Close_SignTap ();
		switch (curLayer) {
		case 2:
			Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

            IconType.SetActive(false);


        // The count is raised before the check, so with an interval of 3 the ad fires on returns
        // 3, 6, 9 and so on.
        interstitial_count =interstitial_count+1;
        Debug.Log("Before:interstitial_count:" + interstitial_count + "/interstitial_interval:"+Manager_Game.Instance.interstitial_interval);
          if (interstitial_count % Manager_Game.Instance.interstitial_interval == 0 && interstitial_count >= Manager_Game.Instance.interstitial_interval) {
            if (Controller_AdMob.Instance.interstitial.IsLoaded()){Controller_AdMob.Instance.interstitial.Show();}
            Manager.Client.SendEventHit("admobInterstitial", "Open","Scene_Question", 0, false);
        }
        
        PlayerPrefs.SetInt("InterstitialCount",interstitial_count);
        PlayerPrefs.Save();
        

			Init ();
			break;
		case 3:
			// Clears the level shown on the back button, then stops voice, resets the hands and
			// hides the hints for types 2 and 3; type 4 needs no cleanup here.
			Btn_UpLayer_Question.Instance.SetLevel(curLayer,0);

			if(QuestionType ==1){
				Controller_Kani_Question1.Instance.HideBtns();
			}else if(QuestionType ==2){
				Manager_Sounds.Instance.stopVoice();
				Hand_Hour_Question2.Instance.InitHand ();
				Hand_Min_Question2.Instance.InitHand ();
				Hand_Hour_Question_Hint.Instance.hide ();
				Hand_Min_Question_Hint.Instance.hide ();

			}else if(QuestionType ==3){
				Manager_Sounds.Instance.stopVoice();
				Hand_Hour_Question3.Instance.InitHand ();
				Hand_Min_Question3.Instance.InitHand ();
				Hand_Hour_Question_Hint_q3.Instance.hide ();
				Hand_Min_Question_Hint_q3.Instance.hide ();
			}

			SetQuestionSelect(QuestionType);
			break;

		default:
			SetQuestionSelect(QuestionType);
			break;
		}
	}

	/// <summary>
	/// These underscore versions add a sound effect to the plain open and close calls.
	/// </summary>
	public void _Open_Popup_CheckResetRecord(){
		Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);
		Open_Popup_CheckResetRecord();
	}
	public void _Close_Popup_CheckResetRecord(){
		Manager_Sounds.Instance.PlaySE(3);
		Close_Popup_CheckResetRecord();
	}

	/// <summary>
	/// At layer 1 the popup is told to show its all-records form, since ResetRecord clears every
	/// record there.
	/// </summary>
	public void Open_Popup_CheckResetRecord(){
		Manager.Client.SendEventHit ("Open_Reset_record", "button", "Scene_Question", 1, false);
		Popup_CheckResetRecord.SetActive (true);
		if (curLayer == 1) {
			Controller_Popup_CheckResetRecord.Instance.dispAll (true);
		}else {
			Controller_Popup_CheckResetRecord.Instance.dispAll (false);
		}

	}

	public void Close_Popup_CheckResetRecord(){
		Popup_CheckResetRecord.SetActive (false);
	}

	/// <summary>
	/// ScoreRecord is indexed as [type-1, level-1, k] with k 0 or 1; type 2 at level 3 clears
	/// [1,2,0] and [1,2,1], then refreshes that type's scoreboard.
	/// </summary>
	public void ResetRecord(){
		Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);
		if (curLayer == 1) {
			
			Manager.Client.SendEventHit ("Reset record", "button", "Scene_Question", 1, false);
			// The full reset covers only types 1–3 and levels 1–3.
			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < 3; j++) {
					Manager_Game.Instance.ScoreRecord [i, j, 0] = 0;
					Manager_Game.Instance.ScoreRecord [i, j, 1] = 0;
				}
			}
		} else {
			Manager.Client.SendEventHit ("Reset record_Q:"+QuestionType+"_L:"+QuestionLevel, "button", "Scene_Question", 1, false);
			Manager_Game.Instance.ScoreRecord [QuestionType-1, QuestionLevel-1, 0] = 0;
			Manager_Game.Instance.ScoreRecord [QuestionType-1, QuestionLevel-1, 1] = 0;

			switch (QuestionType) {
			case 1:
				Controller_Kani_Question1.Instance.UpdateScoreBoard ();
				break;
			case 2:
				Controller_Kani_Question2.Instance.UpdateScoreBoard ();
				break;
			case 3:
				Controller_Kani_Question3.Instance.UpdateScoreBoard ();

				break;
			case 4:
				Controller_Kani_Question4.Instance.UpdateScoreBoard ();

				break;
			default:
				break;
			}
		}
		// Both branches reach this save, so the cleared values last past the session under the key
		// "ScoreRecord".
		ES3.Save <int[,,]>("ScoreRecord",Manager_Game.Instance.ScoreRecord);

		Close_Popup_CheckResetRecord ();
	}

}
