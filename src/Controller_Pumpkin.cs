/*
 * Moves a sprite along a horizontal path over time, with a small vertical bob. Its x position
 * comes from the fraction of elapsed time since startMsec, out of endMsec minus startMsec, read
 * from either the wall clock or Controller_Clock. Init sets the duration that Update divides by,
 * so it must run after startMsec and endMsec are set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Controller_Pumpkin : MonoBehaviour {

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


    private int[] upDownY = new int[] { 0, 1, 2, 3, 4, 5, 4, 3, 2, 1, 0, -1, -2, -3, -4, -5, -4, -3, -2, -1 };

    void Awake()
    {
        bg_period = Controller_Background.Instance.bg_period;
    }
    void Start () {

    }

    public void Init()
    {
        duration = endMsec - startMsec;
        distance = 400;
    }
	
	// Update is called once per frame
	void Update () {
        //位置を設定。
        float perTime;
        int second;
        // Both branches give the same fraction. With a duration of 60000 ms, 30 s after the start
        // gives 0.5, so moveX = startX + 200. Non-clock mode counts whole seconds, hence the
        // *1000.
        if (Controller_Clock.Instance.isClockMode)
        {
            second = System.DateTime.Now.Second;
            int nowMilSec = System.DateTime.Now.Hour * 3600000
                + System.DateTime.Now.Minute * 60000
                + System.DateTime.Now.Second * 1000 
                + System.DateTime.Now.Millisecond - startMsec;
           perTime = nowMilSec / duration;
        }
        else
        {
            int checkSS = Controller_Clock.Instance.getDaySec() - Mathf.FloorToInt(startMsec / 1000);
            // Made non-negative so that the upDownY index below stays in range before the start
            // time.
            second = checkSS < 0 ? checkSS * -1 : checkSS;
            perTime = (checkSS / duration) * 1000;
        }
        float moveX = startX + distance * perTime;
        // upDownY is a 20-step triangle between -5 and 5, so the bob repeats every 20 seconds.
        float moveY = startY + upDownY[second % 20];
        transform.DOLocalMove(new Vector3(moveX, moveY, 0), 0);
        
    }
}
