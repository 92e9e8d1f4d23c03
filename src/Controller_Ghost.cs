/*
 * Moves a ghost along X by elapsed time between startMsec and endMsec, like the carp but over 600
 * units, while bobbing on Y through upDownY; Init must run first to set duration.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class Controller_Ghost : MonoBehaviour
{
	public int myNum;

	public int startMsec;
	public int endMsec;
	public int interval;
	public float startX;
    public float startY;

	private float distance;
	private float duration;

	private int flappingCnt;

	private bool isStaging;

	private int[,] bg_period;

	/// <summary>
	/// Triangle wave of 40 steps, ±20 in steps of 2, indexed by a seconds count modulo 40.
	/// </summary>
	private int[] upDownY = new int[] { 0, 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 18, 16, 14, 12, 10, 8, 6, 4, 2, 0, -2, -4, -6, -8, -10, -12, -14, -16, -18, -20, -18, -16, -14, -12, -10, -8, -6, -4, -2 };

	void Awake()
	{
		bg_period = Controller_Background.Instance.bg_period;
	}

	void Start()
	{
		
	}

	public void Init()
	{
		duration = endMsec - startMsec;
		distance = 600;
	}

	void Update()
	{
		float ratio;
		int startGap;
		//一定時間ごとの処理
		if(Controller_Clock.Instance.isClockMode)
		{
			// Here the bob follows the clock's second, 0 to 59, so second 45 uses index 5 (+10)
			// and the wave restarts at second 40.
			startGap = System.DateTime.Now.Second;
            int startMsecGap = System.DateTime.Now.Hour * 3600000 + System.DateTime.Now.Minute * 60000 + System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond - startMsec;
            ratio = startMsecGap/duration;
		}
		else
		{
			int startGapRaw = Controller_Clock.Instance.getDaySec() - Mathf.FloorToInt(startMsec/1000);
			
			startGap = (startGapRaw < 0)?startGapRaw * -1:startGapRaw;

			ratio = startGapRaw/duration*1000;
		}

		float posX = startX + distance * ratio;
        float posY = startY + upDownY[startGap % 40];

		//移動させる
		this.transform.DOLocalMove(new Vector3(posX, posY, 0), 0);
	}
}
