using UnityEngine;
using TMPro;

/// <summary>
/// The "WhatTimeXmin" panel: the child types minutes and picks after or before; the clock is set
/// to that time and the crab says it.
/// </summary>
public class Controller_WhatTimeXmin : MonoBehaviour
{
    public TMP_InputField Input_Min; //何分

    /// <summary>
    /// Wired to the after button (true) and the before button (false). An empty or non-numeric
    /// entry does nothing and leaves the panel open.
    /// </summary>
    public void OnBtnWhatTime(bool isAfter)
    {
        int MIN;
        if (!int.TryParse(Input_Min.text, out MIN) || MIN < 0)
        {
            return;
        }
        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);
        SA.Analytics.Google.Manager.Client.SendEventHit("WhatTimeXmin", "button", "Scene_Home", 1, false);

        // 自動切り替え中なら解除する
        if (Manager_Game.Instance.isAutoRepeat)
        {
            Btn_StopRepeat.Instance.setStopRepeat();
        }

        // Counted in minutes of the day from the time the clock shows now.
        int dayMin = Controller_Clock.Instance.now_h * 60 + Controller_Clock.Instance.now_m;
        if (isAfter)
        {
            dayMin += MIN % 1440;
        }
        else
        {
            dayMin -= MIN % 1440;
        }
        dayMin = (dayMin + 1440) % 1440;

        // Free-set mode first, or Controller_Clock puts the live time back in its Update.
        Btn_ClockMode.Instance.SetFreeMode();
        Controller_Clock.Instance.SetTimeForWhatTime(dayMin / 60, dayMin % 60);
        Controller_Kani.Instance.setAnim("Talk");
        Controller_Kani.Instance.SpeakTime(MIN, isAfter);

        Controller_InputUI.Instance.Close(gameObject);
    }

    public void OnBtnClose()
    {
        Manager_Sounds.Instance.PlaySE(3);
        Controller_InputUI.Instance.Close(gameObject);
    }
}
