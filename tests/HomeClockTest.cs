/*
 * Checks the home clock against the machine's time and the crab's telling of it, in English by
 * default and in Japanese through Language. Hands are read back as dial marks through Mark. The
 * crab's words are read through Bubble and the log's "[audio] voice" lines. Free-set mode is
 * checked through the hour, minute and second that Controller_Clock holds after each drag.
 * StartWithoutTip closes the tip that the first launches show, so the next click on Kani tells the
 * time.
 */
using System;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The home clock: the live clock, the crab telling the time, Btn_Lang, the tips, free-set mode
/// and Btn_ClockScale.
/// </summary>
public class HomeClockTest : GameTest
{
    /// <summary>The game started and the first launch's tip closed.</summary>
    void StartWithoutTip()
    {
        StartGame();
        Run("click Kani");
    }

    static Controller_Clock Clock { get { return Controller_Clock.Instance; } }

    /// <summary>The dial mark (0-60) a hand points at.</summary>
    static float Mark(string HAND)
    {
        // Unity's z angle grows counterclockwise, so 360 minus it is the clockwise angle, and each
        // mark is 6 degrees. A z of 270 gives 90, which is mark 15. A z of 0 gives 360 % 360 = 0,
        // which is mark 0, not 60.
        return ((360f - GameObject.Find(HAND).transform.eulerAngles.z) % 360f) / 6f;
    }

    /// <summary>A text of the crab's bubble (found while the bubble is hidden too).</summary>
    static TextMeshProUGUI Bubble(string TEXT)
    {
        return GameObject.Find("Kani").transform.Find("TimeDisp/" + TEXT).GetComponent<TextMeshProUGUI>();
    }

    static string Sprite(string NAME)
    {
        return Find<Image>(NAME).sprite.name;
    }

    static string English(int H, int M)
    {
        // Hours 0 and 12 both read as 12, and hours 12 to 23 are pm. So 0:05 gives "It's 12:05
        // am." and 13:05 gives "It's 1:05 pm."
        int h12 = H % 12 == 0 ? 12 : H % 12;
        return "It's " + h12 + ":" + M.ToString("00") + (H >= 12 && H < 24 ? " pm." : " am.");
    }

    [Fact]
    public void LiveClockHandsPointAtTheMachinesTimeAndFollowIt()
    {
        StartGame();
        Assert.True(Clock.isClockMode);
        // The hour hand turns 30 degrees an hour and half a degree a minute. 15:20 gives 450 + 10
        // = 460, which is 100 after % 360, or mark 16.67.
        Assert.Equal(((30 * Clock.now_h + Clock.now_m / 2) % 360) / 6f, Mark("hand_hour"), 0.01);
        Assert.Equal(Clock.now_m, Mark("hand_min"), 0.01);
        float before = Mark("hand_sec");
        Assert.Equal(Clock.now_s, before, 0.01);

        // The live clock reads the machine's clock, so real time has to pass as well as game time
        // before the second hand can move.
        Thread.Sleep(1100);
        Run("wait 1.2");
        Assert.NotEqual(before, Mark("hand_sec"));
        // The + 60 and % 60 handle the wrap at the top of the minute: second 0 with the hand at
        // 59.5 gives 0.5.
        float behind = (Clock.now_s - Mark("hand_sec") + 60) % 60;
        Assert.True(behind < 1.01f, "hand_sec " + Mark("hand_sec") + " at second " + Clock.now_s);
    }

    [Fact]
    public void CrabTellsTheTimeAndStopsWhenClickedAgain()
    {
        StartWithoutTip();
        Run("click Kani", "wait 0.1");
        Assert.Equal(English(Clock.now_h, Clock.now_m), Bubble("text_time_e").text);
        Assert.Equal("[anim] Kani Talk", Log.Last(l => l.StartsWith("[anim]")));
        Assert.True(Manager_Sounds.Instance.isSaying);

        // A second click cuts the telling short and takes the bubble away.
        Run("click Kani");
        Assert.False(Manager_Sounds.Instance.isSaying);
        Assert.Null(GameObject.Find("TimeDisp"));

        int h = Clock.now_h % 12 == 0 ? 12 : Clock.now_h % 12;
        Log.Clear();
        // Ten seconds let a whole telling play out, which ends with the bubble back and the crab
        // idle.
        Run("click Kani", "wait 10");
        string[] said = Log.Where(l => l.StartsWith("[audio] voice")).ToArray();
        Assert.Equal(new[] { "[audio] voice_eng_its", "[audio] voice_eng_hour_" + h, "[audio] voice_eng_min_" + Clock.now_m,
            "[audio] voice_eng_" + (Clock.now_h >= 12 ? "pm" : "am") }, said);
        Assert.False(Manager_Sounds.Instance.isSaying);
        Assert.Equal("[anim] Kani Idle", Log.Last(l => l.StartsWith("[anim]")));
        Assert.NotNull(GameObject.Find("TimeDisp"));
    }

    [Fact]
    public void JapaneseTellingLeavesOutTheStartAndCloseMessagesWhenTheyAreOff()
    {
        Language("ja-JP");
        // With the start and close messages off, only the am/pm, hour and minute voices are said,
        // though the bubble still shows its full sentence.
        PlayerPrefs.SetInt("Settings_SpeakNow", 0);
        PlayerPrefs.SetInt("Settings_SpeakClose", 0);
        PlayerPrefs.Save();
        StartWithoutTip();
        Run("click Kani", "wait 10");
        int h = Clock.now_h % 12 == 0 ? 12 : Clock.now_h % 12;
        string ampm = Clock.now_h >= 12 ? "ごご" : "ごぜん";
        Assert.Equal("いまは、\n" + ampm + h + "じ " + Clock.now_m + "ふん\nだよ。", Bubble("text_time").text);
        Assert.Equal(new[] { "[audio] voice_" + (Clock.now_h >= 12 ? "gogo" : "gozen"), "[audio] voice_hour_" + h, "[audio] voice_min_" + Clock.now_m },
            Log.Where(l => l.StartsWith("[audio] voice")).ToArray());
    }

    [Fact]
    public void BtnLangSwitchesTheCrabsLanguageAndKeepsIt()
    {
        StartWithoutTip();
        Assert.Equal("English", Manager_Game.Instance.sndLanguage);
        Run("click Btn_Lang", "click Kani", "wait 0.1");
        Assert.Equal("Japanese", Manager_Game.Instance.sndLanguage);
        Assert.Equal("Japanese", PlayerPrefs.GetString("SndLanguage"));
        Assert.Equal("btn_lang_japanese", Sprite("Btn_Lang"));
        Assert.StartsWith("いまは、", Bubble("text_time").text);
        Assert.Contains("[audio] voice_imawa", Log);

        Restart();
        // Restart is a second launch, which shows the next tip: the first click closes it and the
        // second tells the time.
        Run("click Kani", "click Kani", "wait 0.1");
        Assert.Equal("Japanese", Manager_Game.Instance.sndLanguage);
        Assert.Contains("[audio] voice_imawa", Log);

        // The click on Kani stops the telling still running before Btn_Lang switches back.
        Run("click Kani", "click Btn_Lang");
        Assert.Equal("English", PlayerPrefs.GetString("SndLanguage"));
    }

    [Fact]
    public void FirstThreeLaunchesEachShowTheNextTip()
    {
        string[] tips = { "Tap Mr.Megani\nfor a second\nto show menu.", "You can record\nyour voices\nin 'settings'.", "You can try\n'Questions of time'\nin the menu." };
        StartGame();
        foreach (string tip in tips)
        {
            Assert.NotNull(GameObject.Find("GrayBack"));
            Assert.Equal(tip, Bubble("text_time_e").text);
            Run("click Kani");
            Assert.Null(GameObject.Find("GrayBack"));
            Assert.Null(GameObject.Find("TimeDisp"));
            // Each Restart is the next launch; after the third tip, the fourth launch shows none.
            Restart();
        }
        Assert.Null(GameObject.Find("GrayBack"));
        Assert.Null(GameObject.Find("TimeDisp"));
    }

    [Fact]
    public void FreeSetModeStopsTheHandsAndDraggingSetsTheTime()
    {
        StartWithoutTip();
        Run("click Btn_ClockMode");
        Assert.False(Clock.isClockMode);
        Assert.Equal(0.7f, Find<Image>("clock_plate").color.a, 3);
        Assert.Equal("btn_clock_on_e", Sprite("Btn_ClockMode"));
        int hour = Clock.now_h;
        float sec = Mark("hand_sec");
        Thread.Sleep(1100);
        Run("wait 1.2");
        Assert.Equal(sec, Mark("hand_sec"));

        // Going by the asserts, carrying the minute hand forward past 0 adds an hour, and taking
        // it from 5 back to 55 takes the hour off again.
        Run("drag hand_min 30", "drag hand_min 59 0 5");
        Assert.Equal((hour + 1) % 24, Clock.now_h);
        Assert.Equal(5, Clock.now_m);
        Run("drag hand_min 55");
        Assert.Equal(hour, Clock.now_h);
        Assert.Equal(55, Clock.now_m);

        // As if free-set mode began at second 41: the first drag of the second hand keeps the minute.
        Clock.now_s = 41;
        // -246 degrees is mark 41 through Mark, (360 + 246) % 360 / 6, so the hand matches the
        // second set just above.
        GameObject.Find("hand_sec").transform.eulerAngles = new Vector3(0, 0, -246);
        Run("wait 0.1", "drag hand_sec 55");
        Assert.Equal(new[] { hour, 55, 55 }, new[] { Clock.now_h, Clock.now_m, Clock.now_s });
        // Going past 0 on the second hand carries a minute, so 55 becomes 56.
        Run("drag hand_sec 59 0 10");
        Assert.Equal(new[] { hour, 56, 10 }, new[] { Clock.now_h, Clock.now_m, Clock.now_s });
        // The minute hand going to 0 and the second hand going back from 10 across 0 to 50 end
        // together at hour:59:50.
        Run("drag hand_min 0", "drag hand_sec 50");
        Assert.Equal(new[] { hour, 59, 50 }, new[] { Clock.now_h, Clock.now_m, Clock.now_s });

        Run("click Kani", "wait 0.1");
        Assert.Equal(English(hour, 59), Bubble("text_time_e").text);
        // From 23:59:50, a second carried past 0 rolls the hour over to 0, not 24.
        Clock.now_h = 23;
        Run("wait 0.1", "drag hand_sec 59 0 5");
        Assert.Equal(new[] { 0, 0, 5 }, new[] { Clock.now_h, Clock.now_m, Clock.now_s });

        // Back in clock mode, the hands return to the machine's time.
        Run("click Btn_ClockMode");
        Assert.True(Clock.isClockMode);
        Assert.Equal(1f, Find<Image>("clock_plate").color.a, 3);
        Assert.Equal(Clock.now_m, Mark("hand_min"), 0.01);
        Assert.Equal(Clock.now_s, Mark("hand_sec"), 0.01);
    }

    [Fact]
    public void ClockScaleSwapsTheDialAndTheClockButtonsWaitWhileTheHowtoIsOpen()
    {
        StartWithoutTip();
        Assert.Equal("clock_plate_rough", Sprite("clock_plate"));
        Run("click Btn_ClockScale");
        Assert.Equal("clock_plate_fine", Sprite("clock_plate"));
        Assert.Equal("btn_rough_e", Sprite("Btn_ClockScale"));
        Run("click Btn_ClockScale");
        Assert.Equal("clock_plate_rough", Sprite("clock_plate"));
        Assert.Equal("btn_fine_e", Sprite("Btn_ClockScale"));

        // With the how-to open, both clock buttons are ignored: the dial stays rough and the clock
        // stays live.
        Run("click Btn_Howto", "wait 1", "click Btn_ClockScale", "click Btn_ClockMode");
        Assert.Equal("clock_plate_rough", Sprite("clock_plate"));
        Assert.True(Clock.isClockMode);
    }
}
