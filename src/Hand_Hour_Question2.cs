/*
 * Places the quiz 2 hour hand from Controller_Question_Clock's now_h and now_m, and InitHand puts
 * the hand and now_h back to the time Awake read. Awake must run after the controller holds the
 * start time, because whatever it reads then is what a reset returns to.
 */
using UnityEngine;

/// <summary>
/// Hour hand of quiz 2: follows Hand_Min_Question2, which writes Controller_Question_Clock.now_h.
/// </summary>
public class Hand_Hour_Question2 : MonoBehaviour
{
    #region Singleton
    protected static Hand_Hour_Question2 instance;
    public static Hand_Hour_Question2 Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Hand_Hour_Question2)FindObjectOfType(typeof(Hand_Hour_Question2));
                if (instance == null)
                {
                    Debug.LogError(typeof(Hand_Hour_Question2) + " Instance Error");
                }
            }
            return instance;
        }
    }
    #endregion
    int init_h, init_m; //最初の時刻 (InitHandで戻す)

    void Awake()
    {
        init_h = Controller_Question_Clock.Instance.now_h;
        init_m = Controller_Question_Clock.Instance.now_m;
    }

    void Start()
    {
        setRotation(Controller_Question_Clock.Instance.now_h, Controller_Question_Clock.Instance.now_m);
    }

    public void InitHand()
    {
        // Only the hour is restored here; Hand_Min_Question_Drag.InitHand restores now_m.
        Controller_Question_Clock.Instance.now_h = init_h;
        setRotation(init_h, init_m);
    }

    void setRotation(int HOUR, int MIN)
    {
        // The angle is set at once with no tween, using the same integer formula as quiz 1: 13:30
        // gives -(390 + 15) = -405, which shows the same as 1:30.
        float rotation_h = -((360 * HOUR / 12) + (30 * MIN / 60));
        transform.eulerAngles = new Vector3(0, 0, rotation_h);
    }
}
