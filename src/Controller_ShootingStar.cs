/*
 * Moves a star image down and to the left across the time window from startMsec to endMsec, and
 * shows it only while it is inside that window. In clock mode it also cycles four sprites every
 * 0.2 s. The timing and start fields must be set before Init, which fixes the path length and
 * starts the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class Controller_ShootingStar : MonoBehaviour {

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
    [HideInInspector]
    public float startY;

    private float distance;
    private float falling;
    private float duration;

    private int AnimCnt;
    private bool isStaging;
    private int[,] bg_period;

    private bool isVisible = true;

    void Awake()
    {
        image = GetComponent<Image>();
        image.sprite = sprites[0];

        bg_period = Controller_Background.Instance.bg_period;
    }
    // Start is called before the first frame update
    void Start () {
		
	}
    public void Init() {
        duration = endMsec - startMsec;
        // Random.Range with ints excludes the upper bound, so distance is 150 to 240 in steps of
        // 10.
        distance = Random.Range(15, 25) * 10;
        falling = 410;
        StartCoroutine(AnimLoop());
    }

    // Update is called once per frame
    void Update () {
        //位置を設定。
        float perTime;
        if (Controller_Clock.Instance.isClockMode)
        {
            int nowMilSec = (System.DateTime.Now.Hour * 3600000
                + System.DateTime.Now.Minute * 60000
                + System.DateTime.Now.Second * 1000 
                + System.DateTime.Now.Millisecond) - startMsec;
            // Elapsed milliseconds over the duration; the non-clock branch scales whole seconds by
            // 1000 to match.
            perTime = (nowMilSec / duration); // 0 ~ 1
        }
        else
        {
            int checkSS = Controller_Clock.Instance.getDaySec() - Mathf.FloorToInt(startMsec / 1000);
            perTime = (checkSS / duration) * 1000; // 0 ~ 1
        }
        float moveX = startX - distance * perTime;
        float moveY = startY - falling * perTime;
        transform.DOLocalMove(new Vector3(moveX, moveY, 0), 0);

        // moveY lies in this range only while the fraction is between 0 and 1, so the star is
        // hidden before the start and after the end.
        if (startY - falling <= moveY && moveY <= startY)
        {
            // isVisible keeps the instant fade from being re-issued every frame.
            if (!isVisible)
            {
                image.DOFade(1, 0);
                isVisible = true;
            }
        }
        else
        {
            if (isVisible)
            {
                image.DOFade(0, 0);
                isVisible = false;
            }
        }
    }

    //てきとーに流す
    IEnumerator AnimLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            if (Controller_Clock.Instance.isClockMode)
            {
                Sprite sprite = sprites[AnimCnt % 4];
                image.sprite = sprite;
                image.SetNativeSize();
                // Converts the sprite's pivot from pixels to a 0 to 1 fraction of its rect. For
                // example, (32, 16) in a 64 by 32 rect gives (0.5, 0.5), so the RectTransform
                // pivots at the same point as the sprite after SetNativeSize.
                image.GetComponent<RectTransform>().pivot = new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height);
                AnimCnt++;
            }
        }
    }
}
