/*
 * Moves a UI bat image 800 units to the right over the span from startMsec to endMsec, bobbing it
 * up and down by the current second and alternating two sprites. In clock mode, the position
 * follows the system clock in milliseconds since midnight, and a coroutine swaps sprites every 0.2
 * seconds. Otherwise, Update takes the time from Controller_Clock each frame and picks the sprite
 * itself. Init must run after startMsec and endMsec are set, since it fixes duration from them.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Controller_Bat : MonoBehaviour {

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
    /// Offsets from startY indexed by second % 8, so the bob repeats every 8 seconds between -40
    /// and +40.
    /// </summary>
    int[] upDownY = { 0, 20, 40, 20, 0, -20, -40, -20};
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
        // Equal start and end give a zero duration, so ratio becomes infinite or NaN.
        duration = endMsec - startMsec;
        distance = 800f;

        StartCoroutine(FlapingLoop());
    }


    IEnumerator FlapingLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            if (Controller_Clock.Instance.isClockMode)
            {
                Sprite s = sprites[flappingCnt % 2];
                image.sprite = s;
                image.SetNativeSize();
                image.GetComponent<RectTransform>().pivot = new Vector2(s.pivot.x / s.rect.width, s.pivot.y / s.rect.height);
                flappingCnt++;
            }
        }
    }

    // Update is called once per frame
    void Update () {
        UnityEngine.UI.Image image = GetComponent<UnityEngine.UI.Image>();

        float ratio;
        int second;

        if (Controller_Clock.Instance.isClockMode)
        {
            second = System.DateTime.Now.Second;

            int now_ms = System.DateTime.Now.Hour * 3600000 + System.DateTime.Now.Minute * 60000 + System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond;
            int tmp_now_ms = now_ms - startMsec;

            // Example: with start 36,000,000 (10:00:00) and end 36,060,000, at 10:00:30 ratio is
            // 0.5 and x is startX + 400.
            ratio = tmp_now_ms / duration;
        }
        else
        {
            int elapsedSec = Controller_Clock.Instance.getDaySec() - Mathf.FloorToInt(startMsec / 1000);
            second = elapsedSec;

            // Made non-negative because C# % keeps the sign, and second % 8 must index upDownY.
            second = (second < 0) ? second * -1 : second;

            Sprite s = sprites[Mathf.Abs(elapsedSec) % 2];
            image.sprite = s;
            image.SetNativeSize();
            image.GetComponent<RectTransform>().pivot = new Vector2(s.pivot.x / s.rect.width, s.pivot.y / s.rect.height);

            // elapsedSec is in seconds here, so multiplying by 1000 brings it back to a fraction
            // of the millisecond duration.
            ratio = elapsedSec / duration * 1000;
        }

        float tmp_x = startX + distance * ratio;
        float tmp_y = startY + upDownY[second % 8];

        transform.DOLocalMove(new Vector3(tmp_x, tmp_y, 0), 0, false);
    }
}
