/*
 * Tints a layered UI backdrop (a flat panel, a gradient panel, four tree images and two field
 * images) by the hour of day. Each frame, Update calls setBackground. It reads the hour and month
 * from Controller_Clock, finds which hour band of bg_period the hour falls in, and repaints every
 * layer only when that band differs from the one cached in curBand. If Manager_Game reports
 * question mode at Start, one fixed palette is applied instead and Update never repaints. The
 * inspector must supply SimpleBack, GradientBack and every Tree1 and Field1 entry, because the
 * branches write to them with no null checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller_Background : MonoBehaviour {

    /// <summary>
    /// Cached by the Instance getter. It stays null until the first lookup finds a component in the
    /// scene.
    /// </summary>
    protected static Controller_Background instance;
    private int curMonth;
    private int now_h;
    Image image;

    public Sprite[] imageList;
    public GameObject SimpleBack;
    public GameObject GradientBack;

    /// <summary>
    /// Lazy scene-wide lookup. The first call searches with FindObjectOfType and caches the result,
    /// so later calls skip the search. If no Controller_Background exists, it logs an error and
    /// returns null, and it repeats the search on every call until one appears.
    /// </summary>
    public static Controller_Background Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Background)FindObjectOfType(typeof(Controller_Background));

                if (instance == null)
                {
                    Debug.LogError("Controller_Background Instance Error");
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Set once in Start and never cleared, so question mode stays fixed for the lifetime of this
    /// component even if Manager_Game changes later.
    /// </summary>
    private bool isQuestion;
    void Start()
    {
        image = GetComponent<Image>();

        // Question mode is read only here, at Start. The palette below is applied once and curBand
        // is left at 10, because setBackground never runs in this mode.
        if (Manager_Game.Instance.isQuestion)
        {
            isQuestion = true;
            SimpleBack.GetComponent<Image>().color = new Color(15f / 255f, 111f / 255f, 254f / 255f, 255f / 255f);
            // Reads back the SimpleBack colour set on the line above, so the flat panel and the
            // gradient top match. This line must follow that assignment or it would copy the
            // previous colour. Every band below uses the same order.
            GradientBack.GetComponent<UiEffect.GradientColor>().colorTop = SimpleBack.GetComponent<Image>().color;
            GradientBack.GetComponent<UiEffect.GradientColor>().colorBottom = new Color(184f / 255f, 214 / 255f, 251f / 255f, 255f / 255f);

            Tree1[1].GetComponent<Image>().color = new Color(051f / 255f, 204 / 255f, 000 / 255f, 255f / 255f);
            Tree1[0].GetComponent<Image>().color = new Color(50f / 255f, 180f / 255f, 1f / 255f, 255f / 255f);
            Tree1[3].GetComponent<Image>().color = new Color(221f / 255f, 105f / 255f, 35f / 255f, 255f / 255f);
            Tree1[2].GetComponent<Image>().color = new Color(189f / 255f, 108 / 255f, 49f / 255f, 255f / 255f);

            Field1[0].GetComponent<Image>().color = new Color(204f / 255f, 255f / 255f, 000f / 255f, 255f / 255f);
            Field1[1].GetComponent<Image>().color = new Color(96f / 255f, 211f / 255f, 1f / 255f, 255f / 255f);
        }
        else
        {
            // Outside question mode only the hour is cached here. setBackground reads both hour
            // and month again each frame, so the first Update overwrites this value.
            now_h = Controller_Clock.Instance.now_h;
        }
    }

    /// <summary>
    /// Index of the band last painted. It starts at 10, which no branch uses, so the first
    /// setBackground call always paints. The fallthrough branch records 9.
    /// </summary>
    int curBand = 10;
    /// <summary>
    /// Hour boundaries, one row per boundary and one column per curMonth value. There are 13
    /// columns, so curMonth must be 0 to 12 or the indexing throws. Band k covers hours from row k
    /// inclusive to row k+1 exclusive in that column, which gives eight back-to-back bands. Example
    /// for column 0: the rows are 6, 7, 8, 10, 14, 15, 16, 17, 25, so hour 9 falls in band 2 and
    /// hour 23 in band 7.
    /// </summary>
    [HideInInspector]
    public int[,] bg_period = { { 6, 6, 5, 5, 5, 4, 4, 4, 5, 5, 6, 6, 6 }, { 7, 7, 6, 6, 6, 5, 5, 5, 6, 6, 7, 7, 7 }, { 8, 8, 7, 7, 7, 6, 6, 6, 7, 7, 8, 8, 8 }, { 10, 10, 9, 9, 9, 8, 8, 8, 9, 9, 10, 10, 10 }, { 14, 14, 15, 15, 16, 16, 16, 16, 16, 15, 15, 14, 14 }, { 15, 15, 16, 16, 17, 18, 18, 17, 17, 16,16, 15, 15 }, { 16, 16, 17, 17, 18, 19, 19, 18, 18, 17, 17, 16, 16 }, { 17, 17, 18, 18, 19, 20, 20, 19, 19, 18, 18, 17, 17 } , { 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25} };
    /// <summary>
    /// Tests the bands in order with half-open ranges, and the first match wins. Each branch
    /// repaints all eight layers and stores its index in curBand only when that index differs from
    /// the cached one. While the band is unchanged, a frame costs only the range comparisons.
    /// </summary>
    public void setBackground()
    {
        now_h = Controller_Clock.Instance.now_h;
        curMonth = Controller_Clock.Instance.curMonth;
        
        // Band 0 spans row 0 to row 1. For column 0 that is hour 6 only (6 <= h < 7).
        if (bg_period[0, curMonth] <= now_h && now_h < bg_period[1, curMonth])
        {
            // Skips repainting while curBand already equals this band, which avoids repeating the
            // GetComponent calls and colour writes every frame.
            if (curBand != 0)
            {
                SimpleBack.GetComponent<Image>().color = new Color(51/255f, 51 / 255f, 204 / 255f, 255/255f);
                GradientBack.GetComponent<UiEffect.GradientColor>().colorTop = SimpleBack.GetComponent<Image>().color;
                GradientBack.GetComponent<UiEffect.GradientColor>().colorBottom = new Color(234 / 255f, 143 / 255f, 21/255f , 255 / 255f);

                Tree1[1].GetComponent<Image>().color = new Color(102f / 255f, 51 / 255f, 255/ 255f, 255/ 255f);
                Tree1[0].GetComponent<Image>().color = new Color(102f / 255f, 0f/ 255f, 153/ 255f, 255/ 255f);
                Tree1[3].GetComponent<Image>().color = new Color(153f / 255f, 51 / 255f, 255 / 255f, 255 / 255f);
                Tree1[2].GetComponent<Image>().color = new Color(102f / 255f, 0f / 255f, 153 / 255f, 255 / 255f);

                Field1[0].GetComponent<Image>().color = new Color(102f / 255f, 51 / 255f, 255 / 255f, 255 / 255f);
                Field1[1].GetComponent<Image>().color = new Color(255f / 255f, 204f / 255f, 102 / 255f, 255 / 255f);
                curBand = 0;
            }
        }
        else if (bg_period[1, curMonth] <= now_h && now_h < bg_period[2, curMonth])
        {
            // Band 1 spans row 1 to row 2. For column 5 those rows are 5 and 6, so only hour 5
            // lands here.
            if (curBand != 1)
            {
                SimpleBack.GetComponent<Image>().color = new Color(255/255f, 156/255f, 6/255f, 255/255f);
                GradientBack.GetComponent<UiEffect.GradientColor>().colorTop = SimpleBack.GetComponent<Image>().color;
                GradientBack.GetComponent<UiEffect.GradientColor>().colorBottom = new Color(255 / 255f, 255 / 255f, 204 / 255f, 255 / 255f);

                Tree1[1].GetComponent<Image>().color = new Color(255f / 255f, 233f / 255f, 142 / 255f, 255 / 255f);
                Tree1[0].GetComponent<Image>().color = new Color(255f / 255f, 166f / 255f, 106f / 255f, 255 / 255f);
                Tree1[3].GetComponent<Image>().color = new Color(255f / 255f, 164f / 255f, 102f / 255f, 255 / 255f);
                Tree1[2].GetComponent<Image>().color = new Color(255f / 255f, 151f / 255f, 47f / 255f, 255 / 255f);

                Field1[0].GetComponent<Image>().color = new Color(234f / 255f, 255/255f, 149/255f, 255 / 255f);
                Field1[1].GetComponent<Image>().color = new Color(189f / 255f, 255f / 255f, 136/255f, 255 / 255f);
                curBand = 1;
            }
        }
        else if (bg_period[2, curMonth] <= now_h && now_h < bg_period[3, curMonth])
        {
            // Band 2 spans row 2 to row 3. In column 0 that covers hours 8 and 9.
            if (curBand != 2)
            {
                SimpleBack.GetComponent<Image>().color = new Color(102 / 255f, 153 / 255f, 255 / 255f, 255 / 255f);
                GradientBack.GetComponent<UiEffect.GradientColor>().colorTop = SimpleBack.GetComponent<Image>().color;
                GradientBack.GetComponent<UiEffect.GradientColor>().colorBottom = new Color(192 / 255f, 243 / 255f, 255 / 255f, 255 / 255f);

                Tree1[1].GetComponent<Image>().color = new Color(102f / 255f, 255f / 255f, 102 / 255f, 255 / 255f);
                Tree1[0].GetComponent<Image>().color = new Color(102f / 255f, 204/ 255f, 0f / 255f, 255 / 255f);
                Tree1[3].GetComponent<Image>().color = new Color(236f / 255f, 175f / 255f, 138 / 255f, 255 / 255f);
                Tree1[2].GetComponent<Image>().color = new Color(218f / 255f, 157f / 255f, 112f / 255f, 255 / 255f);

                Field1[0].GetComponent<Image>().color = new Color(234 / 255f, 255 / 255f, 149 / 255f, 255 / 255f);
                Field1[1].GetComponent<Image>().color = new Color(189f / 255f, 255f / 255f, 136 / 255f, 255 / 255f);

                curBand = 2;
            }
        }
        else if (bg_period[3, curMonth] <= now_h && now_h < bg_period[4, curMonth])
        {
            // Band 3 is the widest span: column 0 gives 10 <= h < 14, and column 5 gives 8 <= h <
            // 16.
            if (curBand != 3)
            {
                SimpleBack.GetComponent<Image>().color = new Color(15 / 255f, 111 / 255f, 254 / 255f, 255 / 255f);
                GradientBack.GetComponent<UiEffect.GradientColor>().colorTop = SimpleBack.GetComponent<Image>().color;
                GradientBack.GetComponent<UiEffect.GradientColor>().colorBottom = new Color(184 / 255f, 214 / 255f, 251 / 255f, 255 / 255f);

                Tree1[1].GetComponent<Image>().color = new Color(051f / 255f, 204/255f, 000/255f, 255 / 255f);
                Tree1[0].GetComponent<Image>().color = new Color(50f / 255f, 180f / 255f, 1f / 255f, 255 / 255f);
                Tree1[3].GetComponent<Image>().color = new Color(221f / 255f, 105 / 255f, 35 / 255f, 255 / 255f);
                Tree1[2].GetComponent<Image>().color = new Color(189f / 255f, 108 / 255f, 49 / 255f, 255 / 255f);

                Field1[0].GetComponent<Image>().color = new Color(204f / 255f, 255 / 255f, 000 / 255f, 255 / 255f);
                Field1[1].GetComponent<Image>().color = new Color(96 / 255f, 211 / 255f, 1 / 255f, 255 / 255f);
                curBand = 3;
            }
        }
        else if (bg_period[4, curMonth] <= now_h && now_h < bg_period[5, curMonth])
        {
            // Band 4 ends at row 5. In column 5, rows 4 and 5 are 16 and 18, so hours 16 and 17
            // fall here.
            if (curBand != 4)
            {
                SimpleBack.GetComponent<Image>().color = new Color(102 / 255f, 204 / 255f, 204 / 255f, 255 / 255f);
                GradientBack.GetComponent<UiEffect.GradientColor>().colorTop = SimpleBack.GetComponent<Image>().color;
                GradientBack.GetComponent<UiEffect.GradientColor>().colorBottom = new Color(238 / 255f, 250 / 255f, 158 / 255f, 255 / 255f);

                Tree1[1].GetComponent<Image>().color = new Color(153f / 255f, 255/255f, 000/255f, 255 / 255f);
                Tree1[0].GetComponent<Image>().color = new Color(153f / 255f, 204f / 255f, 0f / 255f, 255 / 255f);
                Tree1[3].GetComponent<Image>().color = new Color(221f / 255f, 105 / 255f, 35f / 255f, 255 / 255f);
                Tree1[2].GetComponent<Image>().color = new Color(189f / 255f, 108 / 255f, 49 / 255f, 255 / 255f);

                Field1[0].GetComponent<Image>().color = new Color(204f / 255f, 255 / 255f, 000 / 255f, 255 / 255f);
                Field1[1].GetComponent<Image>().color = new Color(96 / 255f, 211 / 255f, 1 / 255f, 255 / 255f);

                curBand = 4;
            }
        }
        else if (bg_period[5, curMonth] <= now_h && now_h < bg_period[6, curMonth])
        {
            // Band 5 spans row 5 to row 6. In column 0 those rows are 15 and 16, so only hour 15
            // matches.
            if (curBand != 5)
            {
                SimpleBack.GetComponent<Image>().color = new Color(255 / 255f, 51 / 255f, 0 / 255f, 255 / 255f);
                GradientBack.GetComponent<UiEffect.GradientColor>().colorTop = SimpleBack.GetComponent<Image>().color;
                GradientBack.GetComponent<UiEffect.GradientColor>().colorBottom = new Color(255 / 255f, 199 / 255f, 148 / 255f, 255 / 255f);
                
                Tree1[1].GetComponent<Image>().color = new Color(255f / 255f, 204 / 255f, 000 / 255f, 255 / 255f);
                Tree1[0].GetComponent<Image>().color = new Color(255f / 255f, 102f / 255f, 51f / 255f, 255 / 255f);
                Tree1[3].GetComponent<Image>().color = new Color(176f / 255f, 84f / 255f, 28 / 255f, 255 / 255f);
                Tree1[2].GetComponent<Image>().color = new Color(126f / 255f, 72 / 255f, 33 / 255f, 255 / 255f);

                Field1[0].GetComponent<Image>().color = new Color(255f / 255f, 204 / 255f, 000 / 255f, 255 / 255f);
                Field1[1].GetComponent<Image>().color = new Color(255 / 255f, 102 / 255f, 51 / 255f, 255 / 255f);

                curBand = 5;
            }
        }
        else if (bg_period[6, curMonth] <= now_h && now_h < bg_period[7, curMonth])
        {
            // Band 6 spans row 6 to row 7. In column 0 that is hour 16 alone.
            if (curBand != 6)
            {
                SimpleBack.GetComponent<Image>().color = new Color(102 / 255f, 51 / 255f, 204 / 255f, 255 / 255f);
                GradientBack.GetComponent<UiEffect.GradientColor>().colorTop = SimpleBack.GetComponent<Image>().color;
                GradientBack.GetComponent<UiEffect.GradientColor>().colorBottom = new Color(248 / 255f, 51 / 255f, 58 / 255f, 255 / 255f);

                Tree1[1].GetComponent<Image>().color = new Color(255f / 255f, 51f / 255f, 0f / 255f, 255 / 255f);
                Tree1[0].GetComponent<Image>().color = new Color(204 / 255f, 0f / 255f, 0f / 255f, 255 / 255f);
                Tree1[3].GetComponent<Image>().color = new Color(204 / 255f, 0 / 255f, 0 / 255f, 255 / 255f);
                Tree1[2].GetComponent<Image>().color = new Color(153 / 255f, 0 / 255f, 0 / 255f, 255 / 255f);

                Field1[0].GetComponent<Image>().color = new Color(255f / 255f, 51 / 255f, 102 / 255f, 255 / 255f);
                Field1[1].GetComponent<Image>().color = new Color(255f / 255f, 102 / 255f, 153 / 255f, 255 / 255f);

                curBand = 6;
            }
        }
        else if (bg_period[7, curMonth] <= now_h && now_h < bg_period[8, curMonth])
        {
            // Band 7 ends at row 8, which is 25 in every column, so it takes every later hour
            // through 24. In column 0 that is 17 <= h < 25.
            if (curBand != 7)
            {
                SimpleBack.GetComponent<Image>().color = new Color(0 / 255f, 0 / 255f, 51 / 255f, 255 / 255f);
                GradientBack.GetComponent<UiEffect.GradientColor>().colorTop = SimpleBack.GetComponent<Image>().color;
                GradientBack.GetComponent<UiEffect.GradientColor>().colorBottom = new Color(0/ 255f, 0 / 255f, 173/ 255f, 255 / 255f);

                Tree1[0].GetComponent<Image>().color = new Color(0f / 255f, 0f / 255f, 102f / 255f, 255 / 255f);
                Tree1[1].GetComponent<Image>().color = new Color(0f / 255f, 51f / 255f, 153f / 255f, 255 / 255f);
                Tree1[2].GetComponent<Image>().color = new Color(0f / 255f, 0f / 255f, 102f / 255f, 255 / 255f);
                Tree1[3].GetComponent<Image>().color = new Color(0f / 255f, 51f / 255f, 153f / 255f, 255 / 255f);

                Field1[0].GetComponent<Image>().color = new Color(51f / 255f, 102f / 255f, 255f / 255f, 255 / 255f);
                Field1[1].GetComponent<Image>().color = new Color(0f / 255f, 61f / 255f, 204f / 255f, 255 / 255f);

                curBand = 7;
            }
        }
        else
        {
            // Reached only when the hour is below row 0 (before hour 6 in column 0) or at 25 and
            // above. It paints the same colours as band 7 but caches 9, so a move between band 7
            // and this branch still repaints once.
            if (curBand != 9)
            {
                SimpleBack.GetComponent<Image>().color = new Color(0 / 255f, 0 / 255f, 51 / 255f, 255 / 255f);
                GradientBack.GetComponent<UiEffect.GradientColor>().colorTop = SimpleBack.GetComponent<Image>().color;
                GradientBack.GetComponent<UiEffect.GradientColor>().colorBottom = new Color(0/ 255f, 0 / 255f, 173/ 255f, 255 / 255f);

                Tree1[0].GetComponent<Image>().color = new Color(0f / 255f, 0f / 255f, 102f / 255f, 255 / 255f);
                Tree1[1].GetComponent<Image>().color = new Color(0f / 255f, 51f / 255f, 153f / 255f, 255 / 255f);
                Tree1[2].GetComponent<Image>().color = new Color(0f / 255f, 0f / 255f, 102f / 255f, 255 / 255f);
                Tree1[3].GetComponent<Image>().color = new Color(0f / 255f, 51f / 255f, 153f / 255f, 255 / 255f);

                Field1[0].GetComponent<Image>().color = new Color(51f / 255f, 102f / 255f, 255f / 255f, 255 / 255f);
                Field1[1].GetComponent<Image>().color = new Color(0f / 255f, 61f / 255f, 204f / 255f, 255 / 255f);

                curBand = 9;
            }
        }
    }

    /// <summary>
    /// Filled from the inspector. Every palette indexes both arrays directly (Tree1 up to 3, Field1
    /// up to 1), so they need at least these lengths and no empty slots.
    /// </summary>
    public GameObject[] Tree1 = new GameObject[4];
    public GameObject[] Field1 = new GameObject[2];
    /// <summary>
    /// Runs the band check every frame. In question mode it does nothing, which leaves the palette
    /// from Start in place.
    /// </summary>
    private void Update()
    {
        if (!isQuestion) { setBackground(); }
    }
        
}
