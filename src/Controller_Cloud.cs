/*
 * Moves a cloud image sideways with the clock and tints it every frame by time of day. bg_period,
 * shared from Controller_Background, holds nine hour boundaries per month, and the band holding
 * Controller_Clock's now_h picks the colour. X is a linear function of getDayMilSec offset by
 * startSec, so startX must be set before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class Controller_Cloud : MonoBehaviour
{
    public int myNum;

    [HideInInspector]
	public float startX;
	private float startSec;

	private int[,] bg_period;

	void Awake()
	{
        // Random size factor from 0.8 to 1.2, applied with zero duration so the scale does not
        // animate.
        float size = Random.Range(0.8f, 1.2f);
        this.transform.DOScale(new Vector3(size, size, 1), 0);

		bg_period = Controller_Background.Instance.bg_period;
	}

	void Start()
	{
        // Example: myNum 2 and startX 100 give 300 - 80 = 220, and Update then places the cloud at
        // (-220 + getDayMilSec() * 0.0001) * 1.5, which is 120 when getDayMilSec returns
        // 3,000,000.
        startSec = ((myNum - 1) * 300) - startX * 0.8f;
	}

	void Update()
	{
        int curMonth = Controller_Clock.Instance.curMonth;
        int now_h = Controller_Clock.Instance.now_h;
        // Bands are tested in order as half-open ranges [row n, row n+1) for the current month.
        // The 8→0 band only matches when row 8 is below row 0; otherwise hours from row 8 onward
        // fall to the final else, which uses the same colour as the last two bands.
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

        //移動させる(X座標が開始時間から)
        this.transform.DOLocalMoveX((-startSec + (Controller_Clock.Instance.getDayMilSec() * 0.0001f))*1.5f, 0);
	}
}
