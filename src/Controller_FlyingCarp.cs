/*
 * Animates a carp that flaps and crosses the screen between startMsec and endMsec. Init fixes the
 * timing and starts FlapingLoop, which cycles four frames every 0.4 s in clock mode. Update tints
 * the carp from the month's bg_period bands and sets X to startX plus up to 1000 units by elapsed
 * time, using Controller_Clock.getDaySec outside clock mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class Controller_FlyingCarp : MonoBehaviour
{
	private Image image;
	public Sprite[] sprites;

	[HideInInspector]
	public int myNum;

	[HideInInspector]
	public int startMsec;
	[HideInInspector]
	public int endMsec;
	[HideInInspector]
	public int interval;
	[HideInInspector]
	public float startX;

	private float distance;
	private float duration;

	private int flappingCnt;

	private bool isStaging;

	private int[,] bg_period;

	void Awake()
	{
		image = GetComponent<Image>();
		// sprites must be non-empty here and hold at least four frames for the animation.
		image.sprite = sprites[0];

		bg_period = Controller_Background.Instance.bg_period;
	}

	void Start()
	{
		
	}

	public void Init()
	{
		// Only carp 0 takes its timing from the wall clock; the others keep startMsec and endMsec
		// as set before Init. Example: 10:00:00.000 gives 36,000,000 ms, and interval 60 gives
		// endMsec 36,060,000.
		if(myNum == 0)
		{
			startMsec = System.DateTime.Now.Hour * 3600000 + System.DateTime.Now.Minute * 60000 + System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond;
            endMsec = startMsec + interval * 1000;
        }
		
		// Update divides by duration and scales by distance, so Init has to run before the carp
		// moves.
		duration = endMsec - startMsec;
		distance = 1000;

		StartCoroutine(FlapingLoop());
	}

	private IEnumerator FlapingLoop()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.4f);

			if(Controller_Clock.Instance.isClockMode)
			{
				Sprite sprite = sprites[flappingCnt % 4];
				image.sprite = sprite;
				image.SetNativeSize();
				// Pivot is reset to the sprite's own pivot in normalized units, since
				// SetNativeSize resizes the rect for each frame.
				image.GetComponent<RectTransform>().pivot = new Vector2(sprite.pivot.x / sprite.rect.width, 
					sprite.pivot.y / sprite.rect.height);
				flappingCnt++;
			}
		}
	}

	void Update()
	{
		int curMonth = Controller_Clock.Instance.curMonth;
		int now_h = Controller_Clock.Instance.now_h;

		Image image = GetComponent<Image>();
		//開始
		if (bg_period[0, curMonth] <= now_h && now_h < bg_period[1, curMonth])
		{
			//フライング
			image.color = new Color(64f/255f, 00f/255f, 128f/255f, 1f);
		}
		//練習
		else if (bg_period[1, curMonth] <= now_h && now_h < bg_period[2, curMonth])
		{
			//練習
			image.color = new Color(255f/255f, 204f/255f, 102f/255f, 1f);
		}
		//昼っぽい
		else if (bg_period[2, curMonth] <= now_h && now_h < bg_period[3, curMonth])
		{
			//日の出
			image.color = new Color(226f/255f, 246f/255f, 246f/255f, 1f);
		}
		//昼
		else if (bg_period[3, curMonth] <= now_h && now_h < bg_period[4, curMonth])
		{
			//昼
			image.color = new Color(255f/255f, 255f/255f, 255f/255f, 1f);
		}
		//夕方っぽい
		else if (bg_period[4, curMonth] <= now_h && now_h < bg_period[5, curMonth])
		{
			//日の入り
			image.color = new Color(246f/255f, 255f/255f, 230f/255f, 1f);
		}
		//夕方
		else if (bg_period[5, curMonth] <= now_h && now_h < bg_period[6, curMonth])
		{
			//夕方
			image.color = new Color(246f/255f, 183f/255f, 58f/255f, 1f);
		}
		//夜
		else if (bg_period[6, curMonth] <= now_h && now_h < bg_period[7, curMonth])
		{
			//夜
			image.color = new Color(233f/255f, 59f/255f, 86f/255f, 1f);
		}
		//それ以外
		else if (bg_period[7, curMonth] <= now_h && now_h < bg_period[8, curMonth])
		{
			//それ以外
			image.color = new Color(00f/255f, 64f/255f, 128f/255f, 1f);
		}
		else if (bg_period[8, curMonth] <= now_h && now_h < bg_period[0, curMonth])
		{
			//それ以外
			image.color = new Color(00f/255f, 64f/255f, 128f/255f, 1f);
		}
		else
		{
			image.color = new Color(00f/255f, 64f/255f, 128f/255f, 1f);
		}

		float ratio;

		//一定時間ごとの処理
		if(Controller_Clock.Instance.isClockMode)
		{
			// Milliseconds since startMsec by the system clock, so ratio is 0 at start and 1 at
			// endMsec; 30,000 / 60,000 = 0.5 puts the carp at startX + 500.
			int startGap = System.DateTime.Now.Hour * 3600000 + System.DateTime.Now.Minute * 60000 + System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond - startMsec;
			ratio = startGap/duration;
		}
		else
		{
			// startMsec/1000 is already integer division, so the gap is whole seconds and the
			// frame changes once per second; Abs keeps the index non-negative before the start
			// time.
			int startGap = Controller_Clock.Instance.getDaySec() - Mathf.FloorToInt(startMsec/1000);

			Sprite sprite = sprites[Mathf.Abs(startGap) % 4];
			image.sprite = sprite;
			image.SetNativeSize();
			image.GetComponent<RectTransform>().pivot = new Vector2(sprite.pivot.x / sprite.rect.width, 
				sprite.pivot.y / sprite.rect.height);

			// Times 1000 turns seconds into the milliseconds of duration: 30 s over 60,000 ms
			// gives 0.5.
			ratio = startGap/duration*1000;
		}

		float posX = startX + distance * ratio;

		//移動させる
		this.transform.DOLocalMoveX(posX, 0);
	}
}
