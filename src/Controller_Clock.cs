/*
 * Singleton that holds the displayed month and time, refreshing them from the system clock every
 * frame while isClockMode is true. Otherwise they keep what SetTimeForWhatTime set, and that
 * method also tells the hour and minute hands to redraw. It also runs an auto-repeat loop:
 * setRepeatSpeak stops any running loop, starts a new one and calls Controller_Kani.OnMouseDown
 * whenever Manager_Sounds is not saying. stopRepeatSpeak ends the loop and clears
 * Manager_Game.isAutoRepeat.
 */
using System.Collections;
using UnityEngine;

public class Controller_Clock : MonoBehaviour {

    protected static Controller_Clock instance;
    public static Controller_Clock Instance
    {
        // Looks up the scene object once and caches it; if none exists, it logs an error and
        // returns null.
        get
        {
            if (instance == null)
            {
                instance = (Controller_Clock)FindObjectOfType(typeof(Controller_Clock));
                if (instance == null)
                {
                    Debug.LogError("Controller_Clock Instance Error");
                }
            }
            return instance;
        }
    }

    public int curMonth;

    public int now_h;
    public int now_m;
    public int now_s;
    public int now_ms;

    public bool isClockMode = true;

    /// <summary>
    /// The running loop, so stopRepeatSpeak can stop it. Each setRepeatSpeak starts a new one.
    /// </summary>
    IEnumerator coroutine_AutoRepeat;

    void Awake() {
    }

    // Use this for initialization
    void Start () {
        Btn_StopRepeat.Instance.hide();
        // Creates the enumerator without starting it; only setRepeatSpeak starts a loop.
        coroutine_AutoRepeat = AutoRepeatLoop();
    }
	
	// Update is called once per frame
	void Update () {
        setTime();
    }

    public void setRepeatSpeak()
    {
        Btn_StopRepeat.Instance.show();

        if (!Manager_Sounds.Instance.isSaying)
        {
            Controller_Kani.Instance.OnMouseDown();

        }

        // Stopping first keeps a single loop running, because coroutine_AutoRepeat is then
        // replaced and the old loop could no longer be stopped.
        if (Manager_Game.Instance.isAutoRepeat)
        { 
            stopRepeatSpeak();
        }

        Manager_Game.Instance.isAutoRepeat = true;
        
        coroutine_AutoRepeat = AutoRepeatLoop();
        StartCoroutine(coroutine_AutoRepeat);

    }

    IEnumerator AutoRepeatLoop()
    {
        // isEnableAutoRepeat is checked only between waits; once it is not 1 the loop ends.
        while (Manager_Game.Instance.isEnableAutoRepeat == 1)
        { 
            yield return new WaitForSeconds(Manager_Game.Instance.RepeatIntervalSec);
            if (!Manager_Sounds.Instance.isSaying)
            {
                Controller_Kani.Instance.OnMouseDown();
            }
        }

    }

    public void stopRepeatSpeak()
    {
        if (Manager_Sounds.Instance.isSaying)
        {
            Controller_Kani.Instance.OnMouseDown();
        }
        

        StopCoroutine(coroutine_AutoRepeat);
        Manager_Game.Instance.isAutoRepeat = false;
    }

    public void setTime()
    {
        if (isClockMode)
        {
            curMonth = System.DateTime.Now.Month;
            now_h = System.DateTime.Now.Hour;
            now_m = System.DateTime.Now.Minute;
            now_s = System.DateTime.Now.Second;
            now_ms = System.DateTime.Now.Millisecond;
        }
    }

    public void SetTimeForWhatTime(int SetHour, int SetMin)
    {
        now_h = SetHour;
        now_m = SetMin;
        Hand_Hour.Instance.setClockForWhatTime();
        Hand_Min.Instance.setClockForWhatTime();
    }

    public void GetTime()
    {
        curMonth = System.DateTime.Now.Month;
        now_h = System.DateTime.Now.Hour;
        now_m = System.DateTime.Now.Minute;
        now_s = System.DateTime.Now.Second;
    }

    public int getDaySec()
    {
        // Example: 10:30:15 gives 36,000 + 1,800 + 15 = 37,815.
        return now_h * 3600 + now_m * 60 + now_s;
    }

    public int getDayMilSec()
    {
        // Adds the live system millisecond to the stored fields rather than using now_ms.
        return now_h * 3600000 + now_m * 60000 + now_s * 1000 + System.DateTime.Now.Millisecond;
    }

}
