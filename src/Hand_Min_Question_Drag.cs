/*
 * Does the dragging itself through EasyTouch events that are attached while the object is enabled.
 * A touch start on the subclass's hand arms the drag; each touch-down over the plate or the hand
 * turns the finger position into a minute from 0 to 59; a touch up ends the drag. Subclasses
 * supply only handName and hourHand. Unlike Hand_Min, there is no clock mode and no second hand to
 * work around.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

/// <summary>
/// The minute hand of quizzes 2 and 3: dragged like Hand_Sec, it writes
/// Controller_Question_Clock.now_h/now_m and moves its hour hand. Crossing 12 carries the hour
/// (kept in 0..23).
/// </summary>
public abstract class Hand_Min_Question_Drag : MonoBehaviour
{
    /// <summary>
    /// The hand's object name: a drag starts only on it.
    /// </summary>
    protected abstract string handName { get; }
    /// <summary>
    /// Read on every minute change, so subclasses may look it up each time.
    /// </summary>
    protected abstract Transform hourHand { get; }

    bool isMoving;
    /// <summary>
    /// Captured in Awake from the controller, so it is whatever minute the controller holds at that
    /// moment.
    /// </summary>
    int init_m; //最初の分 (InitHandで戻す)
    /// <summary>
    /// The time at the last minute change of this drag, which is the baseline for carrying the
    /// hour.
    /// </summary>
    int pre_h, pre_m;
    //EasyTouchの設定
    void OnEnable()
    {
        EasyTouch.On_TouchStart += onTouchStart;
        EasyTouch.On_TouchDown += onTouchDown;
        EasyTouch.On_TouchUp += onTouchUp;
    }
    void OnDisable()
    {
        UnsubscribeEvent();
    }
    void OnDestroy()
    {
        UnsubscribeEvent();
    }
    private void UnsubscribeEvent()
    {
        EasyTouch.On_TouchStart -= onTouchStart;
        EasyTouch.On_TouchDown -= onTouchDown;
        EasyTouch.On_TouchUp -= onTouchUp;
    }
    //分針タップ
    void onTouchStart(Gesture gesture)
    {
        if (gesture.IsOverUIElement() == false)
        {
            return;
        }
        if (gesture.pickedUIElement.name == handName)
        {
            isMoving = true;
            // The drag starts from the controller's time, which setTimeQuestion or InitHand may
            // have just set.
            pre_h = Controller_Question_Clock.Instance.now_h;
            pre_m = Controller_Question_Clock.Instance.now_m;
        }
    }
    //指ドラッグ
    void onTouchDown(Gesture gesture)
    {
        if (isMoving == false)
        {
            return;
        }
        if (gesture.IsOverUIElement() == false)
        {
            return;
        }
        // The drag keeps going only while the finger is over the plate or this hand.
        if (gesture.pickedUIElement.name == "clock_plate" || gesture.pickedUIElement.name == handName)
        {
            int tmp_m;
            int tmp_h = pre_h;
            //分針の回転角を求める (Hand_Secと同じ)
            float rotation;
            float dx = gesture.position.x - transform.position.x;
            float dy = gesture.position.y - transform.position.y;
            if (dx == 0 && dy == 0)
            {
                rotation = 0;
            }
            else
            {
                rotation = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
            }
            // This uses the same snapping as Hand_Min: finger to the right gives 15, below gives
            // 30, to the left gives 45.
            rotation -= 90;
            rotation = Mathf.Floor(rotation / 6f) * 6f;
            tmp_m = (int)(-Mathf.Floor(rotation / 6f));
            if (tmp_m < 0) tmp_m += 60;

            // The tick, the hand moves and the writes all happen only when the snapped minute
            // changes.
            if (tmp_m != pre_m)
            {
                Manager_Sounds.Instance.PlaySE((int)SE_ID.CLOCK_TIC);
                // Crossing 12 forward (59 -> 0) adds an hour, backward (0 -> 59) takes one.
                if (tmp_m - pre_m <= -30)
                {
                    tmp_h++;
                    if (tmp_h > 23)
                    {
                        tmp_h -= 24;
                    }
                }
                else if (tmp_m - pre_m >= 30)
                {
                    tmp_h--;
                    if (tmp_h < 0)
                    {
                        tmp_h = 23;
                    }
                }
                transform.eulerAngles = new Vector3(0, 0, -(6 * tmp_m));

                float rotation_h = -((360 * tmp_h / 12) + ((30 * tmp_m / 60)));
                hourHand.eulerAngles = new Vector3(0, 0, rotation_h);

                // The controller's now_h and now_m are written only here during a drag, so they
                // always match the hands when a drag ends.
                Controller_Question_Clock.Instance.now_h = tmp_h;
                Controller_Question_Clock.Instance.now_m = tmp_m;

                pre_h = tmp_h;
                pre_m = tmp_m;
            }
        }
    }
    //タップ離す
    void onTouchUp(Gesture gesture)
    {
        // A touch up anywhere ends the drag.
        isMoving = false;
    }

    void Awake()
    {
        init_m = Controller_Question_Clock.Instance.now_m;
    }

    void Start()
    {
        // Placed in Start, after every Awake has run.
        transform.eulerAngles = new Vector3(0, 0, -(6 * Controller_Question_Clock.Instance.now_m));
    }

    public void InitHand()
    {
        // Puts the minute back in both the controller and the hand; the hour hand's InitHand
        // restores now_h.
        Controller_Question_Clock.Instance.now_m = init_m;
        transform.eulerAngles = new Vector3(0, 0, -(6 * init_m));
    }
}
