/*
 * Runs a six-page how-to screen whose pages sit side by side in the images container and slide 750
 * units per page. Swipe handlers move curImg one step and refuse to start while a slide runs,
 * while the UI is being touched or while UserVoiceList is scrolling. Awake picks Japanese or
 * English page sprites by device language.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

using TMPro;

public class Controller_Howto : MonoBehaviour
{
	protected static Controller_Howto instance;

	public static Controller_Howto Instance
	{
		get
		{
			// Finds and caches the first scene instance on first use; logs an error and returns
			// null if none exists.
			if(instance == null)
			{
				instance = (Controller_Howto)FindObjectOfType(typeof(Controller_Howto));
				if (instance == null) 
				{
					Debug.LogError("Controller_Howto Instance Error");
				}
			}
			return instance;
		}
	}

	public GameObject UserVoiceList;

	private GameObject Btn_Back;
	private GameObject images;

	private Image[] image = new Image[6];

	/// <summary>
	/// Page 2 sits at X 0, and page k at X (2 - k) * 750, so page 0 is at 1500 and page 5 at -2250.
	/// </summary>
	private int curImg = 2;

	public Sprite[] sprites_J = new Sprite[6];
	public Sprite[] sprites_E = new Sprite[6];

	public bool isMoving;
	private bool isTouchingUI;

	private TextMeshProUGUI ver_txt;

	void Awake()
	{
		Btn_Back = transform.Find("Btn_Back").gameObject;
		images = transform.Find("images").gameObject;
		
		for(int n=0;n<6;n++)
		{
			image[n] = transform.Find("images/image" + n).GetComponent<Image>();
		}

		if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
		{
			for(int n=0;n<6;n++)
			{
				image[n].sprite = sprites_J[n];
			}
		}
		else
		{
			for(int n=0;n<6;n++)
			{
				image[n].sprite = sprites_E[n];
			}
		}
	}

	void Start()
	{
		//縦スクロールアリ
		if(Screen.currentResolution.height <= 960)
		{
			//小さいデバイスだったら
			if(Screen.currentResolution.width <= 640)
			{
				// Only when height is at most 960 and width at most 640: images goes to Y 36 and
				// the back button moves 90 down from where it is.
				images.transform.DOLocalMoveY(36, 0);
				Btn_Back.transform.DOLocalMoveY(-90, 0).SetRelative();
			}
		}

		ver_txt = GameObject.Find("ver_txt").GetComponent<TextMeshProUGUI>();
		ver_txt.text = "ver:" + Application.version;
	}

	void Update()
	{
		//ランキング画面以外だったら（繰り返しcheckしたいため）
		if(curImg != 1)
		{
			// Off page 1, any vertical scroll inertia of UserVoiceList is cancelled every frame.
			if(UserVoiceList.GetComponent<ScrollRect>().velocity.y != 0)
			{
				UserVoiceList.GetComponent<ScrollRect>().StopMovement();
			}
		}
	}

	//右スワイプした場合
	public void OnSwipeLeft()
	{
		if(isMoving)
		{
			return;
		}

		if(isTouchingUI)
		{
			return;
		}

		// A swipe is ignored while the list is still moving; otherwise leftover motion is stopped
		// before sliding.
		if(UserVoiceList.GetComponent<ScrollRect>().velocity.y != 0)
		{
			return;
		}
		else
		{
			UserVoiceList.GetComponent<ScrollRect>().StopMovement();
		}



		// Advances one page (curImg + 1); page 5 has no case, so nothing moves and isMoving stays
		// false.
		switch(curImg)
		{
			case 0:
				images.transform.DOLocalMoveX(750, 0.3f).OnComplete(doneMoving);
				curImg = 1;
				isMoving = true;
				break;
			case 1:
				images.transform.DOLocalMoveX(0, 0.3f).OnComplete(doneMoving);
				curImg = 2;
				isMoving = true;
				break;
			case 2:
				images.transform.DOLocalMoveX(-750, 0.3f).OnComplete(doneMoving);
				curImg = 3;
				isMoving = true;
				break;
			case 3:
				images.transform.DOLocalMoveX(-1500, 0.3f).OnComplete(doneMoving);
				curImg = 4;
				isMoving = true;
				break;
			case 4:
				images.transform.DOLocalMoveX(-2250, 0.3f).OnComplete(doneMoving);
				curImg = 5;
				isMoving = true;
				break;
			default:
				break;
		}
	}

	//左スワイプした場合
	public void OnSwipeRight()
	{
		if(isMoving)
		{
			return;
		}

		if(isTouchingUI)
		{
			return;
		}

		if(UserVoiceList.GetComponent<ScrollRect>().velocity.y != 0)
		{
			return;
		}
		else
		{
			UserVoiceList.GetComponent<ScrollRect>().StopMovement();
		}



		// Goes back one page; page 0 falls to default and does nothing.
		switch(curImg)
		{
			case 1:
				images.transform.DOLocalMoveX(1500, 0.3f).OnComplete(doneMoving);
				curImg = 0;
				isMoving = true;
				break;
			case 2:
				images.transform.DOLocalMoveX(750, 0.3f).OnComplete(doneMoving);
				curImg = 1;
				isMoving = true;
				break;
			case 3:
				images.transform.DOLocalMoveX(0, 0.3f).OnComplete(doneMoving);
				curImg = 2;
				isMoving = true;
				break;
			case 4:
				images.transform.DOLocalMoveX(-750, 0.3f).OnComplete(doneMoving);
				curImg = 3;
				isMoving = true;
				break;
			case 5:
				images.transform.DOLocalMoveX(-1500, 0.3f).OnComplete(doneMoving);
				curImg = 4;
				isMoving = true;
				break;
			default:
				break;
		}
	}

	private void doneMoving()
	{
		// Called from each slide tween's OnComplete, releasing the lock set by the swipe handlers.
		isMoving = false;
	}

	public void setTouchingUI(bool STATUS)
	{
		isTouchingUI = STATUS;
	}

	public void Check_UserVoiceList_Moving(float VALUE)
	{
	} 
}
