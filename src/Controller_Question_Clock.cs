/*
 * Holds a settable time of day and question times as public fields, with no logic in its Unity
 * callbacks. getDaySec and getDayMilSec turn the stored hour, minute and second into an offset
 * from midnight.
 */
using UnityEngine;

public class Controller_Question_Clock : MonoBehaviour
{
    protected static Controller_Question_Clock instance;
    public static Controller_Question_Clock Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Question_Clock)FindObjectOfType(typeof(Controller_Question_Clock));

                if (instance == null)
                {
                    Debug.LogError("Controller_Question_Clock Instance Error");
                }
            }

            return instance;
        }
    }

    //現在時刻を取りたい！
    public int curMonth; //現在月
    public int now_s; //秒
    public int now_h = 10;
    public int now_m = 10;

    public int qHour = 10;
    public int qMin = 10;
    public int qHour2 = 10;
    public int qMin2 = 10;

    void Awake()
    {
    }

    
    void Start()
    {

    }

    //一日の中の何秒目か
    public int getDaySec()
    {
        return now_h * 3600 + now_m * 60 + now_s;
    }
    //一日の中の何ミリ秒
    public int getDayMilSec()
    {
        // Only the millisecond part comes from the system clock. With the default 10:10 and now_s
        // at 0, this is 36600000 plus the current millisecond.
        return now_h * 3600000 + now_m * 60000 + now_s * 1000 + System.DateTime.Now.Millisecond;
    }
    

    void Update ()
    {
        
    }
}
