/*
 * Closes the how-to panel, clears isHowto and shows the banner again on screens of 640x960 or
 * smaller. Outside auto-repeat, each close also adds to the shared "InterstitialCount" and shows
 * an interstitial at every interval-th count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_Howto_Close : MonoBehaviour
{
    //UI_Settingオブジェクト取得用
    private GameObject Howto;

    /// <summary>
    /// Read once in Start and then increased in memory. The saved value is this field plus one,
    /// whatever another button has written to the key since Start.
    /// </summary>
    int interstitial_count;

    void Awake()
    {
        //各オブジェクト取得
        Howto = GameObject.Find("UI_Setting");
    }

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.HasKey("InterstitialCount"))
        {
            interstitial_count = PlayerPrefs.GetInt("InterstitialCount");
        }
    }

    public void OnMouseDown()
    {
        SA.Analytics.Google.Manager.Client.SendEventHit("howto", "button", "Close", 1);
        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

        // 自動の時は広告を消す
        if (!Manager_Game.Instance.isAutoRepeat)
        {
            interstitial_count++;
            Debug.Log("Before:interstitial_count:" + interstitial_count + "/interstitial_interval:" + Manager_Game.Instance.interstitial_interval);
            // An interval of 3 triggers at counts 3, 6 and 9. The event is logged even if no ad is
            // loaded.
            if (interstitial_count % Manager_Game.Instance.interstitial_interval == 0 && interstitial_count >= Manager_Game.Instance.interstitial_interval)
            {
                if (Controller_AdMob.Instance.interstitial.IsLoaded())
                {
                    Controller_AdMob.Instance.interstitial.Show();
                }
                SA.Analytics.Google.Manager.Client.SendEventHit("admobInterstitial", "Open", "Scene_game", 0);
            }
            PlayerPrefs.SetInt("InterstitialCount", interstitial_count);
            PlayerPrefs.Save();
        }

        // Checked on every close, including during auto-repeat.
        if (UniRate.Instance.ShouldPromptForRating())
        {
            UniRate.Instance.PromptIfNetworkAvailable();
        }

        if (Screen.currentResolution.height <= 960)
        {
            if (Screen.currentResolution.width <= 640)
            {
                Controller_AdMob.Instance.bannerView.Show();
            }
        }
        // Hiding the panel and clearing isHowto lets the other buttons react to taps again.
        Howto.SetActive(false);
        Manager_Game.Instance.isHowto = false;
    }
}
