/*
 * Lets the player drag the second hand of a clock face by touch; otherwise the hand follows the
 * system clock or the time stored in Controller_Clock. EasyTouch start, drag and release events
 * set isMoving, swap the hand's sprite and block the minute hand's raycasts while a drag runs.
 * Each drag step snaps the hand to a whole second and carries a wrap past twelve into the minute
 * and hour values. It then turns Hand_Min and Hand_Hour to match and writes the time back to
 * Controller_Clock. Update reloads now_* and pre_* every frame, so each drag step compares against
 * the latest time.
 */
using System;
using TMPro;
using UnityEngine;
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using UnityEngine.SceneManagement;

public class Hand_Sec : MonoBehaviour
{
    #region Singleton
    protected static Hand_Sec instance;
    public static Hand_Sec Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Hand_Sec)FindObjectOfType(typeof(Hand_Sec));
                if (instance == null)
                {
                    Debug.LogError(typeof(Hand_Sec) + " Instance Error");
                }
            }
            return instance;
        }
    }
    #endregion
    /// <summary>
    /// Set at the end of Start, so Update does nothing until the first sprite and rotation are
    /// applied.
    /// </summary>
    bool isStart;
    public bool isMoving;
    UnityEngine.UI.Image image;
    public Sprite pUp; //前を向く
    public Sprite pDown; //指差している
    float intervalTime;

    int now_h, now_m, now_s;
    int pre_h, pre_m, pre_s;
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
    //時計盤タップ
    void onTouchStart(Gesture gesture)
    {
        //問題出題中は通さない
        //不正解演出中・うまくいかないアクション中
        if (Controller_Clock.Instance.isClockMode == true)
        {
            return;
        }

        // Only one hand can be dragged at a time.
        if (Hand_Min.Instance.isMoving == true)
        {
            return;
        }

        if (gesture.IsOverUIElement() == false)
        {
            return;
        }
        // Only a touch that starts on the object named hand_sec begins a drag.
        if (gesture.pickedUIElement.name == "hand_sec")
        {
            isMoving = true;
            image.sprite = pDown;
            // Stops the minute hand's image from being picked while this hand is dragged;
            // onTouchUp turns it back on.
            Hand_Min.Instance.setRaycastTarget(false);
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
        // The drag continues over the plate as well, so the finger may leave the hand's image.
        if (gesture.pickedUIElement.name == "clock_plate" || gesture.pickedUIElement.name == "hand_sec")
        {
            //動作中のみ判定取る
            //指の座標を時計座標系に変換
            Vector2 touchPos = new Vector2(0, 0);
            touchPos.x = gesture.position.x;
            touchPos.y = gesture.position.y;

            //まずは秒針

            int tmp_s = now_s;
            int tmp_m = now_m;
            int tmp_h = now_h;
            //秒針の回転角を求める
            float rotation;
            // The offset is measured from the hand's pivot, so the touch and the pivot must be in
            // the same coordinate space.
            float dx = touchPos.x - transform.position.x;
            float dy = touchPos.y - transform.position.y;
            float rad = Mathf.Atan2(dy, dx); // ラジアンを求める
            if (dx == 0 && dy == 0)
            {
                rotation = 0;
            }
            else
            {
                rotation = rad * Mathf.Rad2Deg;
            }
            // Atan2 counts counterclockwise from the right; subtracting 90 makes straight up 0,
            // giving a range of (-270, 90].
            rotation -= 90;
            //それっぽい時間に補正
            rotation = Mathf.Floor(rotation / 6f) * 6f;
            transform.eulerAngles = new Vector3(0, 0, rotation);//回転角度を変更
            //時間の決定
            //回転角度から時間を割り出し
            tmp_s = (int)(-Mathf.Floor(rotation / 6f));
            if (tmp_s < 0) tmp_s += 60;

            //pre_mは動かす前の分の値で
            if (tmp_s != pre_s)
            {
                Manager_Sounds.Instance.PlaySE((int)SE_ID.CLOCK_TIC);
                //今回の値 - 前回の値が-30秒以下だったら
                if (tmp_s - pre_s <= -30.0f)
                {
                    // A drop of 30 or more, such as 58 to 2, means the hand passed twelve
                    // clockwise, so one minute is added.
                    tmp_m++;
                    if (tmp_m >= 60)
                    {
                        tmp_m = 0;

                        //1時間進めて判定
                        if (tmp_m - pre_m <= -30.0f)
                        {//時間を加算する処理
                            // When the minute wraps to 0, the comparison with pre_m (0 - 59) adds
                            // an hour, and 23 wraps to 0.
                            tmp_h++;
                            if (tmp_h > 23)
                            {
                                tmp_h = 0;
                            }
                        }
                    }
                }
                //今回の値 - 前回の値が+30秒以上だったら
                else if (tmp_s - pre_s >= 30.0f)
                {
                    // A rise of 30 or more, such as 2 to 58, means the hand passed twelve
                    // counterclockwise, so one minute is taken away.
                    tmp_m--;
                    if (tmp_m < 0)
                    {
                        tmp_m = 59;

                        //1時間戻して判定
                        if (tmp_m - pre_m >= 30.0f)
                        {//時間を減算する処理
                            tmp_h--;
                            if (tmp_h < 0)
                            {
                                tmp_h = 23;
                            }

                        }
                    }
                }
                //分針は秒針が動いたら0度で動かす
                float rotation_m = -((360 * tmp_m / 60) + (6 - 6));
                // Integer math: 15 minutes gives -90 degrees.
                Hand_Min.Instance.transform.eulerAngles = new Vector3(0, 0, rotation_m);

                //時針の位置、分の値によって補正をかける
                float rotation_h = -((360 * tmp_h / 12) + ((30 * tmp_m / 60)));
                // 30 degrees per hour plus a truncated half degree per minute; 3:45 gives -(90 +
                // 22) = -112, and hours above 11 add a full turn.
                Hand_Hour.Instance.transform.eulerAngles = new Vector3(0, 0, rotation_h);
            }

            now_s = tmp_s;
            now_h = tmp_h;
            now_m = tmp_m;

            // Outside clock mode, setTime reads these values back on the next frame.
            Controller_Clock.Instance.now_h = now_h;
            Controller_Clock.Instance.now_m = now_m;
            Controller_Clock.Instance.now_s = now_s;

            //現在のstateを一時記録
            pre_s = now_s;
            pre_m = now_m;
            pre_h = now_h;
        }
    }
    //タップ離す
    void onTouchUp(Gesture gesture)
    {
        // Runs on any release, even when no drag was in progress.
        image.sprite = pUp;
        isMoving = false;
        Hand_Min.Instance.setRaycastTarget(true);
    }
    //   以下、初期処理、状態管理

    void Awake()
    {
        image = gameObject.GetComponent<UnityEngine.UI.Image>();
    }
    void Start()
    {
        image.sprite = pUp;
        setCurTime();
        isStart = true;
    }
    //   以下、針の制御

    //Updateで分が変わるか監視、変わったらスタッと動く
    void Update()
    {
        if (isStart == true)
        {
            setTime();
            if (Controller_Clock.Instance.isClockMode == true)
            {
                // A new one-second tween toward the current second is started on every frame.
                setClock();
            }
        }
    }
    public void setRaycastTarget(bool status)
    {
        image.raycastTarget = status;
    }
    void setTime()
    {
        if (Controller_Clock.Instance.isClockMode == true)
        {
            now_h = DateTime.Now.Hour;
            now_m = DateTime.Now.Minute;
            now_s = DateTime.Now.Second;
        }
        else
        {
            now_h = Controller_Clock.Instance.now_h;
            now_m = Controller_Clock.Instance.now_m;
            now_s = Controller_Clock.Instance.now_s;
        }
        //1時間経過した時(pre_hと値が違う)
        if (pre_h != now_h)
        {
            pre_h = now_h;
        }

        //1分経過した時(pre_mと値が違う)時
        if (pre_m != now_m)
        {
            pre_m = now_m;
        }
        pre_s = now_s;
    }

    void setClock()
    {
        rotateWithAnim(6 * DateTime.Now.Second);
    }
    public void setCurTime()
    {
        rotateWithoutAnim(6 * DateTime.Now.Second);
    }
    void rotateWithoutAnim(int myRotation)
    {
        // Negated so that the hand turns clockwise; 30 seconds gives -180.
        transform.eulerAngles = new Vector3(0, 0, -myRotation);
    }
    public void rotateWithAnim(int myRotation)//秒針の回転
    {
        transform.DOLocalRotate(new Vector3(0, 0, -myRotation), 1.0f);
    }
}
