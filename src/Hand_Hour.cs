/*
 * Turns the hour hand. Start snaps it to the system clock. While Controller_Clock is in clock
 * mode, Update eases it to each new minute. setClockForWhatTime eases it to the time
 * Controller_Clock stores.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Hand_Hour : MonoBehaviour
{
    #region Singleton
    protected static Hand_Hour instance;
    public static Hand_Hour Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Hand_Hour)FindObjectOfType(typeof(Hand_Hour));
                if (instance == null)
                {
                    Debug.LogError(typeof(Hand_Hour) + " Instance Error");
                }
            }
            return instance;
        }
    }
    #endregion

    /// <summary>
    /// The system time the hand was last turned to; Update compares against it, so a tween starts
    /// only when the hour or minute changes.
    /// </summary>
    int cur_h, cur_m; //表示している時刻

    void Start()
    {
        setCurTime();
    }

    //Updateで分が変わるか監視、変わったらスタッと動く
    void Update()
    {
        // In free-set mode the hand stays where the drag or setClockForWhatTime put it.
        if (Controller_Clock.Instance.isClockMode == true)
        {
            if (cur_h != DateTime.Now.Hour || cur_m != DateTime.Now.Minute)
            {
                cur_h = DateTime.Now.Hour;
                cur_m = DateTime.Now.Minute;
                rotateWithAnim(getRotation(cur_h, cur_m));
            }
        }
    }

    public void setCurTime()
    {
        cur_h = DateTime.Now.Hour;
        cur_m = DateTime.Now.Minute;
        // The z angle is negative because a positive z turns counterclockwise, and the hand must
        // turn clockwise.
        transform.eulerAngles = new Vector3(0, 0, -getRotation(cur_h, cur_m));
    }

    /// <summary>
    /// Moves to Controller_Clock's now_h and now_m.
    /// </summary>
    public void setClockForWhatTime()
    {
        rotateWithAnim(getRotation(Controller_Clock.Instance.now_h, Controller_Clock.Instance.now_m));
    }

    //時針の位置、分の値によって補正をかける (Hand_Secと同じ式)
    int getRotation(int HOUR, int MIN)
    {
        // Integer degrees: 14:30 gives 360*14/12 = 420 plus 30*30/60 = 15, so 435. That is a full
        // turn past 75, the same angle as half past two.
        return (360 * HOUR / 12) + (30 * MIN / 60);
    }

    void rotateWithAnim(int myRotation)
    {
        // Tweens the local z to -myRotation over one second, while setCurTime sets the world angle
        // at once.
        transform.DOLocalRotate(new Vector3(0, 0, -myRotation), 1.0f);
    }
}
