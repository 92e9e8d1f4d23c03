/*
 * Closes the question screen and counts each close in the PlayerPrefs key "InterstitialCount",
 * which other buttons also use. Every interstitial_interval-th count shows an interstitial if one
 * is loaded. It may then show a rating prompt, shows the banner again and asks Scene_Question to
 * close.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_Close_Question : MonoBehaviour
{
    /// <summary>
    /// Loaded in Start but replaced on each tap by a fresh PlayerPrefs read.
    /// </summary>
    int interstitial_count;

    void Awake()
    {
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
        SA.Analytics.Google.Manager.Client.SendEventHit("Close_Question", "button", "Scene_Question", 1);
        Manager_Sounds.Instance.stopVoice();
        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);

        interstitial_count = PlayerPrefs.GetInt("InterstitialCount") + 1; // UI_Clock_Question counts under the same key in this scene
        Debug.Log("Before:interstitial_count:" + interstitial_count + "/interstitial_interval:" + Manager_Game.Instance.interstitial_interval);
        // With an interval of 5, the counts 5, 10 and 15 trigger. The analytics event is sent even
        // when no interstitial is loaded. An interval of 0 would throw on the integer modulo.
        if (interstitial_count % Manager_Game.Instance.interstitial_interval == 0 && interstitial_count >= Manager_Game.Instance.interstitial_interval)
        {
            if (Controller_AdMob.Instance.interstitial.IsLoaded())
            {
                Controller_AdMob.Instance.interstitial.Show();
            }
            SA.Analytics.Google.Manager.Client.SendEventHit("admobInterstitial", "Open", "Scene_Question", 0);
        }
        // The count is saved whether or not an ad was shown.
        PlayerPrefs.SetInt("InterstitialCount", interstitial_count);
        PlayerPrefs.Save();

        if (UniRate.Instance.ShouldPromptForRating())
        {
            UniRate.Instance.PromptIfNetworkAvailable();
        }

        Controller_AdMob.Instance.bannerView.Show();
        Scene_Question.Instance.CloseQuestion();
    }
}
