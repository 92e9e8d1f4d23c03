/*
 * Moves a UI bird image 1000 units to the right over the span from startMsec to endMsec, bobbing
 * it vertically and cycling four sprites. Each frame it also tints the image by the time-of-day
 * period of the current month. Position and sprite timing work as in the bat: in clock mode, the
 * system clock drives movement and a coroutine flaps every 0.2 seconds; otherwise,
 * Controller_Clock's day seconds drive both. The tint comes from bg_period, read from
 * Controller_Background in Awake, whose rows are hour boundaries and whose columns are indexed by
 * month.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Controller_Bird : MonoBehaviour {

    UnityEngine.UI.Image image;
    public Sprite[] sprites;

    public int myNum;
    public int startMsec;
    public int endMsec;
    public int interval;

    public float startX;
    public float startY;

    private float distance;
    private float duration;

    /// <summary>
    /// Twenty offsets in steps of 4 from -20 to +20, indexed by second % 20, so one bob cycle lasts
    /// 20 seconds.
    /// </summary>
    int[] upDownY = { 0, 4, 8, 12, 16, 20, 16, 12, 8, 4, 0, -4, -8, -12, -16, -20, -16, -12, -8, -4};
    int flappingCnt;

    bool isStaging;

    int[,] bg_period;

    // Use this for initialization
    void Awake () {
        image = GetComponent<UnityEngine.UI.Image>();
        image.sprite = sprites[0];
        bg_period = Controller_Background.Instance.bg_period;

    }
	
	// Use this for initialization
	void Start () {
	}
	
	public void Init () {
        // Bird number 0 starts now and crosses in interval seconds; e.g. at 09:15:30.250 startMsec
        // is 33,330,250, and with interval 10 endMsec is 33,340,250, giving duration 10,000.
        if (myNum == 0)
        {
            startMsec = System.DateTime.Now.Hour * 3600000 + System.DateTime.Now.Minute * 60000 + System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond;
            endMsec = startMsec + interval * 1000;
        }
        duration = endMsec - startMsec;
        distance = 1000f;

        StartCoroutine(FlapingLoop());
    }

    IEnumerator FlapingLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            if(Controller_Clock.Instance.isClockMode)
            {
                Sprite s = sprites[flappingCnt % 4];
                image.sprite = s;
                image.SetNativeSize();
                image.GetComponent<RectTransform>().pivot = new Vector2(s.pivot.x / s.rect.width, s.pivot.y / s.rect.height);
                flappingCnt++;
            }
        }
    }

    // Update is called once per frame
    void Update () {
        int month = Controller_Clock.Instance.curMonth;
        int now_h = Controller_Clock.Instance.now_h;

        UnityEngine.UI.Image image = GetComponent<UnityEngine.UI.Image>();

        // Finds the range bg_period[k,month] <= now_h < bg_period[k+1,month] in row order, and the
        // first matching range wins. Hours matching none fall to the last branch, whose colour
        // equals the two before it.
        if ( bg_period[0,month]<= now_h && now_h < bg_period[1, month])
        {
            image.color = new Color(0.2509804f, 0, 0.5019608f, 1);
        }
        else if(bg_period[1, month] <= now_h && now_h < bg_period[2, month])
        {
            image.color = new Color(1f, 0.8f, 0.4f, 1);
        }
        else if (bg_period[2, month] <= now_h && now_h < bg_period[3, month])
        {
            image.color = new Color(0.8862745f, 0.9647059f, 0.9647059f, 1);
        }
        else if (bg_period[3, month] <= now_h && now_h < bg_period[4, month])
        {
            image.color = new Color(1f, 1f, 1f, 1);
        }
        else if (bg_period[4, month] <= now_h && now_h < bg_period[5, month])
        {
            image.color = new Color(0.9647059f, 1f, 0.9019608f, 1);
        }
        else if (bg_period[5, month] <= now_h && now_h < bg_period[6, month])
        {
            image.color = new Color(0.9647059f, 0.7176471f, 0.22745098f, 1);
        }
        else if (bg_period[6, month] <= now_h && now_h < bg_period[7, month])
        {
            image.color = new Color(0.9137255f, 0.23137255f, 0.3372549f, 1);
        }
        else if (bg_period[7, month] <= now_h && now_h < bg_period[8, month])
        {
            image.color = new Color(0f, 0.2509804f, 0.5019608f, 1);
        }
        else if (bg_period[8, month] <= now_h && now_h < bg_period[0, month])
        {
            image.color = new Color(0f, 0.2509804f, 0.5019608f, 1);
        }
        else
        {
            image.color = new Color(0, 0.2509804f, 0.5019608f, 1);

        }

        float ratio;
        int second;

        if (Controller_Clock.Instance.isClockMode)
        {
            second = System.DateTime.Now.Second;

            int now_ms = System.DateTime.Now.Hour * 3600000 + System.DateTime.Now.Minute * 60000 + System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond;
            int tmp_now_ms = now_ms - startMsec;

            ratio = tmp_now_ms / duration;
        }
        else
        {
            // startMsec / 1000 is integer division, so milliseconds are dropped before the
            // subtraction.
            int elapsedSec = Controller_Clock.Instance.getDaySec() - Mathf.FloorToInt(startMsec / 1000);
            // Absolute value so second % 20 stays a valid index; the sprite below also uses the
            // absolute value, advancing one frame per clock second.
            second = (elapsedSec < 0) ? elapsedSec * -1 : elapsedSec;


            Sprite s = sprites[Mathf.Abs(elapsedSec) % 4];
            image.sprite = s;
            image.SetNativeSize();
            image.GetComponent<RectTransform>().pivot = new Vector2(s.pivot.x / s.rect.width, s.pivot.y / s.rect.height);

            ratio = elapsedSec / duration*1000f;
        }

        float tmp_x = startX + distance * ratio;
        float tmp_y = startY + upDownY[ second % 20];

        transform.DOLocalMove(new Vector3(tmp_x, tmp_y, 0), 0, false);
    }
}
