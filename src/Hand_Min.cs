/*
 * Runs the main clock's minute hand in two modes chosen by Controller_Clock.isClockMode. In clock
 * mode, Update follows the system minute and tweens the hand whenever it changes. Otherwise,
 * EasyTouch events let the child drag the hand: a touch start on "hand_min" arms the drag, each
 * touch-down turns the finger position into a minute, and that minute moves this hand and
 * Hand_Hour and writes Controller_Clock.now_h and now_m. A touch up ends the drag and gives the
 * second hand its raycast target back.
 */
using System;
using UnityEngine;
using DG.Tweening;
using HedgehogTeam.EasyTouch;

public class Hand_Min : MonoBehaviour
{
    #region Singleton
    protected static Hand_Min instance;
    public static Hand_Min Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Hand_Min)FindObjectOfType(typeof(Hand_Min));
                if (instance == null)
                {
                    Debug.LogError(typeof(Hand_Min) + " Instance Error");
                }
            }
            return instance;
        }
    }
    #endregion
    /// <summary>
    /// Other hands read this flag; while it is true, this hand ignores nothing but still needs a
    /// touch up to clear it.
    /// </summary>
    public bool isMoving;
    UnityEngine.UI.Image image;

    /// <summary>
    /// Start sets this to the current minute, so Update does not tween until the minute actually
    /// changes.
    /// </summary>
    int cur_m; //表示している分
    /// <summary>
    /// The time at the last minute change of this drag; it is the baseline for carrying the hour
    /// across 12.
    /// </summary>
    int pre_h, pre_m;
    //EasyTouchの設定
    void OnEnable()
    {
        // Handlers are added while enabled and removed on both disable and destroy; removing a
        // handler that is not attached leaves a C# event unchanged.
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
        // Only in free-set mode, and not while the second hand is being dragged.
        if (Controller_Clock.Instance.isClockMode == true)
        {
            return;
        }
        if (Hand_Sec.Instance.isMoving == true)
        {
            return;
        }
        if (gesture.IsOverUIElement() == false)
        {
            return;
        }
        if (gesture.pickedUIElement.name == "hand_min")
        {
            isMoving = true;
            // Starts the drag from the controller's time, so the hour carry counts from what the
            // clock shows.
            pre_h = Controller_Clock.Instance.now_h;
            pre_m = Controller_Clock.Instance.now_m;
            // The second hand's raycast target is turned off for the drag; onTouchUp sets it back
            // to true.
            Hand_Sec.Instance.setRaycastTarget(false);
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
        if (gesture.pickedUIElement.name == "clock_plate" || gesture.pickedUIElement.name == "hand_min")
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
            // Atan2 measures from the right, counterclockwise; subtracting 90 measures from 12
            // instead, and flooring snaps to 6-degree steps. Right of the pivot: 0 - 90 = -90, so
            // the minute is 15. Left: 180 - 90 = 90, which gives -15 + 60 = 45. Below: -180, so
            // the minute is 30.
            rotation -= 90;
            rotation = Mathf.Floor(rotation / 6f) * 6f;
            tmp_m = (int)(-Mathf.Floor(rotation / 6f));
            // Angles in (-270, 90] give minutes from -15 to 45, so adding 60 to the negatives
            // keeps every result in 0..59.
            if (tmp_m < 0) tmp_m += 60;

            // A tick plays and the hands move only when the snapped minute changes, not on every
            // touch-down.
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
                // The hour hand uses the possibly carried hour; for example, 58 to 2 gives a
                // difference of -56, so the hour goes up by one. Hours 12..23 turn past a full
                // circle, which looks the same as 0..11.
                transform.eulerAngles = new Vector3(0, 0, -(6 * tmp_m));

                float rotation_h = -((360 * tmp_h / 12) + ((30 * tmp_m / 60)));
                Hand_Hour.Instance.transform.eulerAngles = new Vector3(0, 0, rotation_h);

                // The controller's time is written only here, so it follows the hands minute by
                // minute.
                Controller_Clock.Instance.now_h = tmp_h;
                Controller_Clock.Instance.now_m = tmp_m;

                pre_h = tmp_h;
                pre_m = tmp_m;
            }
        }
    }
    //タップ離す
    void onTouchUp(Gesture gesture)
    {
        // Any touch up ends the drag and restores the second hand's raycast target, even if no
        // drag had started.
        isMoving = false;
        Hand_Sec.Instance.setRaycastTarget(true);
    }
    //   以下、初期処理、状態管理

    void Awake()
    {
        image = gameObject.GetComponent<UnityEngine.UI.Image>();
    }
    void Start()
    {
        setCurTime();
    }

    //Updateで分が変わるか監視、変わったらスタッと動く
    void Update()
    {
        if (Controller_Clock.Instance.isClockMode == true)
        {
            // The system minute is checked every frame, and a one-second tween plays only when it
            // changes.
            if (cur_m != DateTime.Now.Minute)
            {
                cur_m = DateTime.Now.Minute;
                rotateWithAnim(6 * cur_m);
            }
        }
    }
    public void setRaycastTarget(bool status)
    {
        image.raycastTarget = status;
    }
    public void setCurTime()
    {
        cur_m = DateTime.Now.Minute;
        // Sets the angle at once with no tween, for example when the scene starts.
        transform.eulerAngles = new Vector3(0, 0, -(6 * cur_m));
    }
    /// <summary>
    /// Moves to Controller_Clock's now_m.
    /// </summary>
    public void setClockForWhatTime()
    {
        // Tweens to the minute the controller holds, such as a time set while dragging.
        rotateWithAnim(6 * Controller_Clock.Instance.now_m);
    }
    void rotateWithAnim(int myRotation)
    {
        // Callers pass a positive number of degrees, and the sign is flipped here so the hand
        // turns clockwise.
        transform.DOLocalRotate(new Vector3(0, 0, -myRotation), 1.0f);
    }
}
