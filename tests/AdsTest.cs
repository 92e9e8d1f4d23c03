/*
 * Checks the home screen's ads by driving the game through GameTest's command runner and reading
 * back the engine log. It covers a banner built from files that Store puts in a local folder for
 * NCMBFile, the mobile banner and the interstitial whose count lives in PlayerPrefs under
 * InterstitialCount, and the UniRate prompt asked on closes. Store and PlayerPrefs writes come
 * before StartGame or Restart so that the next start sees them. Restart keeps the save folder, so
 * stored state carries over.
 */
using System.IO;
using System.Linq;
using NCMB;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTest : GameTest
{
    // A 1x1 PNG: the signature and the IHDR size are all Texture2D.LoadImage reads.
    static readonly byte[] Png = {
        0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52,
        0, 0, 0, 1, 0, 0, 0, 1, 8, 2, 0, 0, 0 };

    /// <summary>The file store's folder, with the given files (name, content) and nothing else.</summary>
    string Store(params string[] FILES)
    {
        string dir = Path.Combine(SaveDir, "ncmb");
        // Emptying the folder first drops files from an earlier call, which the second halves of
        // the banner methods rely on to take a file away.
        if (Directory.Exists(dir)) { Directory.Delete(dir, true); }
        Directory.CreateDirectory(dir);
        // FILES runs in name-and-content pairs. A .png name gets the PNG bytes and its paired text
        // is ignored, so that text may be empty, but every other name needs a content after it.
        for (int i = 0; i < FILES.Length; i += 2)
        {
            string path = Path.Combine(dir, FILES[i]);
            if (FILES[i].EndsWith(".png")) { File.WriteAllBytes(path, Png); } else { File.WriteAllText(path, FILES[i + 1]); }
        }
        NCMBFile.localFolder = dir;
        return dir;
    }

    static bool Shown(string NAME)
    {
        return GameObject.Find(NAME) != null;
    }

    int Count(string LINE)
    {
        // Counts exact matches, where Assert.Contains only shows that there is at least one.
        return Log.Count(l => l == LINE);
    }

    [Fact]
    public void BannerShowsFromTheStoreOpensItsLinkAndComesBackOnlyForANewId()
    {
        // Japanese makes the banner ask for ad_rect_i_j.png, the image the store holds; the next
        // method shows English asking for the _e one.
        Language("ja-JP");
        Store("AdRect_id.txt", "ad1", "ad_rect_i_j.png", "", "link_ios.txt", "https://example.com/app");
        StartGame();
        Run("wait 0.1");
        Assert.True(Shown("Btn_Ad_Rect"));
        Assert.True(Find<Image>("Btn_Ad_Rect").enabled);
        Assert.Contains("[analytics] event successDL_adBanner success Btn_Ad_Rect 1", Log);

        Run("click Btn_Ad_Rect");
        Assert.Contains("[analytics] event btn_Ad_Rect button Scene_Home 1", Log);
        Assert.Contains("[url] https://example.com/app", Log);
        Assert.False(Shown("Btn_Ad_Rect"));

        // The same id ad1 after a restart keeps the banner hidden; only the new id ad2 below
        // brings it back.
        Restart();
        Run("wait 0.1");
        Assert.False(Shown("Btn_Ad_Rect"));

        Store("AdRect_id.txt", "ad2", "ad_rect_i_j.png", "", "link_ios.txt", "https://example.com/app");
        Restart();
        Run("wait 0.1");
        Assert.True(Shown("Btn_Ad_Rect"));
    }

    [Fact]
    public void AFileMissingFromTheStoreHidesTheBannerAndLogsTheFailure()
    {
        // English asks for ad_rect_i_e.png, which the store lacks.
        Store("AdRect_id.txt", "ad1", "ad_rect_i_j.png", "", "link_ios.txt", "https://example.com/app");
        StartGame();
        Run("wait 0.1");
        Assert.Contains("[analytics] event failedDL_Image failed Btn_Ad_Rect 1", Log);
        Assert.False(Shown("Btn_Ad_Rect"));

        // There is no AdRect_id.txt this time, so the failure logged is the id's rather than the
        // image's.
        Store("ad_rect_i_e.png", "", "link_ios.txt", "https://example.com/app");
        Restart();
        Run("wait 0.1");
        Assert.Contains("[analytics] event failedDL_ad_id failed Btn_Ad_Rect 1", Log);
        Assert.False(Shown("Btn_Ad_Rect"));
    }

    [Fact]
    public void MobileAdsLoadAtStartAndTheInterstitialShowsOnEveryIntervalthCloseAcrossRestarts()
    {
        // This is smaller than the default 750x1334 that the auto-repeat method below keeps, where
        // no banner line is logged at all.
        Screen.SetResolution(640, 960, false);
        // The count starts at 18 with an interval of 20. The how-to close makes it 19, and the
        // return from Scene_Question makes it 20, the one that shows the interstitial.
        PlayerPrefs.SetInt("InterstitialCount", 18);
        PlayerPrefs.Save();
        StartGame();
        Assert.Contains("[ads] banner load", Log);
        Assert.Contains("[ads] banner show", Log);
        Assert.Contains("[ads] interstitial load", Log);
        Assert.Equal(20, Manager_Game.Instance.interstitial_interval);

        Log.Clear();
        Run("click Kani", "click Btn_Howto", "wait 0.1");
        Assert.Equal("[ads] banner hide", Log.Last(l => l.StartsWith("[ads]")));
        Run("click Btn_Howto_Close");
        Assert.Equal("[ads] banner show", Log.Last(l => l.StartsWith("[ads]")));
        Assert.Equal(19, PlayerPrefs.GetInt("InterstitialCount"));

        Restart();
        // Restart is a later launch that shows its tip, so the first click on Kani only closes it
        // before the hold opens the menu.
        Run("click Kani", "hold Kani", "tap menu2", "wait 1", "click Btn_Qz_1", "wait 1", "click Btn_UpLayer", "wait 1");
        Assert.Equal(20, PlayerPrefs.GetInt("InterstitialCount"));
        Assert.Equal(1, Count("[ads] interstitial show"));
        Assert.Equal(1, Count("[analytics] event admobInterstitial Open Scene_Question 0"));

        // The close counts on from the return before it in the same scene: 21, no ad.
        Run("click Btn_Close", "wait 1");
        Assert.Equal(21, PlayerPrefs.GetInt("InterstitialCount"));
        Assert.Equal(1, Count("[ads] interstitial show"));
        Assert.True(Shown("Kani"));
    }

    [Fact]
    public void HowtoCloseCountsNothingDuringAutoRepeatAndLeavesTheBannerOnLargeScreens()
    {
        PlayerPrefs.SetInt("Settings_SpeakRepeat", 1);
        PlayerPrefs.SetInt("InterstitialCount", 5);
        PlayerPrefs.Save();
        StartGame();
        Run("click Kani", "hold Kani", "tap menu0", "wait 0.5");
        Assert.True(Manager_Game.Instance.isAutoRepeat);
        Log.Clear();
        Run("click Btn_Howto", "wait 0.1", "click Btn_Howto_Close");
        // The count stays at 5 while auto repeat runs, and at the default screen size the close
        // logs no banner line either.
        Assert.Equal(5, PlayerPrefs.GetInt("InterstitialCount"));
        Assert.DoesNotContain(Log, l => l.StartsWith("[ads] banner"));
    }

    [Fact]
    public void TheClosesAskUniRateAndItsAnswerIsLogged()
    {
        StartGame();
        Run("click Kani", "click Btn_Howto", "wait 0.1", "click Btn_Howto_Close");
        Assert.Equal(1, Count("[rate] ShouldPromptForRating -> false"));
        Run("hold Kani", "tap menu2", "wait 1", "click Btn_Close", "wait 1");
        Assert.Equal(2, Count("[rate] ShouldPromptForRating -> false"));
        Assert.DoesNotContain("[rate] PromptIfNetworkAvailable", Log);

        // Forces UniRate's answer to true, so the next close prompts instead of only asking.
        UniRate.Instance.isPromptDue = true;
        Run("click Btn_Howto", "wait 0.1", "click Btn_Howto_Close");
        Assert.Equal(1, Count("[rate] PromptIfNetworkAvailable"));
    }
}
