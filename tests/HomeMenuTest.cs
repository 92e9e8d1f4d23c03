/*
 * Checks the home menu opened by holding Kani and what sits around the clock, by running commands
 * and reading the scene. It covers Btn_ScalePlate's shrink, the sky colour and scenery placed by
 * the clock's time, the menu's three entries, auto repeat set in the how-to's settings, and the
 * what-time dialog. Free-set mode lets the clock's hour, minute and second be written directly,
 * with the scene following after a short wait. Tellings counts each start of speech by its Talk
 * trigger.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The home menu: Btn_ScalePlate, sky and scenery, the crab's menu, auto repeat and
/// "what time X minutes after/before".
/// </summary>
public class HomeMenuTest : GameTest
{
    /// <summary>The game started and the first launch's tip closed.</summary>
    void StartWithoutTip()
    {
        StartGame();
        Run("click Kani");
    }

    static GameObject Child(string PATH)
    {
        // Transform.Find from Canvas reaches children that are switched off, which the activeSelf
        // checks need.
        return GameObject.Find("Canvas").transform.Find(PATH).gameObject;
    }

    int Tellings()
    {
        return Log.Count(l => l == "[anim] Kani Talk");
    }

    static string Said()
    {
        return Find<TextMeshProUGUI>("TimeDisp/text_time_e").text;
    }

    [Fact]
    public void ScalePlateShrinksTheClockIntoTheCornerAndBack()
    {
        StartWithoutTip();
        Transform plate = GameObject.Find("clock_plate").transform;
        Vector3 home = plate.position;

        // One second is given for the shrink to finish before the size and place are read.
        Run("click Btn_ScalePlate", "wait 1");
        Assert.Equal(0.4f, plate.localScale.x, 3);
        Assert.Equal(new Vector3(-228, -320, 0), plate.localPosition);
        Assert.False(Child("Clock/Btn_Howto").activeSelf);
        Assert.False(Child("Clock/Btn_ClockScale").activeSelf);

        Run("click Btn_ScalePlate", "wait 1");
        Assert.Equal(1f, plate.localScale.x, 3);
        // Coming back restores the world position read before, not only the scale.
        Assert.Equal(home, plate.position);
        Assert.True(Child("Clock/Btn_Howto").activeSelf);
        Assert.True(Child("Clock/Btn_ClockScale").activeSelf);
    }

    [Fact]
    public void SkyFollowsTheHourAndTheSceneryMovesThroughItsWindow()
    {
        StartWithoutTip();
        Run("wait 0.1");
        Controller_Clock clock = Controller_Clock.Instance;
        Color sky = Find<Image>("SimpleBack").color;
        Assert.NotEqual(Color.white, sky);
        // The gradient's top matches the plain back's colour, so both follow the same hour.
        Assert.Equal(sky, Find<UiEffect.GradientColor>("GradientBack").colorTop);
        // Every scenery object is started (a window of length 0 gives no finite place).
        Transform scenery = GameObject.Find("Scenery").transform;
        for (int i = 0; i < scenery.childCount; i++)
        {
            Transform t = scenery.GetChild(i);
            Assert.True(float.IsFinite(t.localPosition.x) && float.IsFinite(t.localPosition.y), t.name);
        }

        // Free-set mode: the sky and the scenery follow the set time.
        Run("click Btn_ClockMode");
        // In free-set mode the written time drives the sky: noon gives (15, 111, 254) and two at
        // night gives (0, 0, 51), out of 255.
        clock.now_h = 12; clock.now_m = 0; clock.now_s = 0;
        Run("wait 0.1");
        Assert.Equal(new Color(15 / 255f, 111 / 255f, 254 / 255f, 1), Find<Image>("SimpleBack").color);
        clock.now_h = 2;
        Run("wait 0.1");
        Assert.Equal(new Color(0, 0, 51 / 255f, 1), Find<Image>("SimpleBack").color);

        // The bat flies 800 units from x -400 over 18:00-18:20: halfway at 18:10.
        clock.now_h = 18; clock.now_m = 10;
        Run("wait 0.1");
        Assert.Equal(0f, GameObject.Find("Bat").transform.localPosition.x, 1);
        // Carp 0 crosses 1000 units from x -500 in the 60 s from the scene's start: halfway at +30 s.
        int mid = Find<Controller_FlyingCarp>("FlyingCarp_0").startMsec / 1000 + 30;
        clock.now_h = mid / 3600; clock.now_m = mid / 60 % 60; clock.now_s = mid % 60;
        Run("wait 0.1");
        Assert.Equal(0f, GameObject.Find("FlyingCarp_0").transform.localPosition.x, 1);
    }

    [Fact]
    public void MenuOpensOnHoldAndItsEntriesOpenTheirJobs()
    {
        StartWithoutTip();
        Assert.Null(GameObject.Find("Menu"));
        Run("hold Kani");
        Assert.NotNull(GameObject.Find("Menu"));

        // Auto repeat is off in the settings: its entry is grey and ignores the tap.
        Assert.False(Find<Button>("Btn_Menu_RepeatSpeak").interactable);
        Run("tap menu0");
        Assert.False(Manager_Game.Instance.isAutoRepeat);
        Assert.NotNull(GameObject.Find("Menu"));

        // menu1 closes the menu as it opens the what-time dialog.
        Run("tap menu1");
        Assert.NotNull(GameObject.Find("WhatTimeXmin"));
        Assert.Null(GameObject.Find("Menu"));
        Run("click Btn_CloseWhatTime");
        Assert.Null(GameObject.Find("WhatTimeXmin"));

        Run("hold Kani", "tap menu2", "wait 1");
        Assert.Equal("Scene_Question", Scenes.Current);
        Assert.True(Manager_Game.Instance.isQuestion);
        Assert.NotNull(GameObject.Find("QuestionSelect"));
    }

    [Fact]
    public void AutoRepeatStoredOnWorksAfterARestartAndStopsOnItsButton()
    {
        StartWithoutTip();
        // Btn_Settings_Speak_Repeat switches auto repeat on in the how-to's settings, and the
        // setting survives the Restart.
        Run("click Btn_Howto", "wait 1", "click Btn_Settings_Speak_Repeat", "click Btn_Howto_Close", "wait 1");
        Restart();
        Run("click Kani");

        Run("hold Kani", "tap");   // a tap on empty screen leaves the menu as it is
        Assert.NotNull(GameObject.Find("Menu"));
        Assert.True(Find<Button>("Btn_Menu_RepeatSpeak").interactable);
        int told = Tellings();
        // Starting auto repeat tells the time at once, then once more for each RepeatIntervalSec,
        // so one interval plus a second adds exactly one telling.
        Run("tap menu0");
        Assert.Equal(told + 1, Tellings());
        Assert.True(Manager_Game.Instance.isAutoRepeat);
        Assert.NotNull(GameObject.Find("Btn_StopRepeat"));
        Assert.False(Find<Button>("Btn_ClockMode").interactable);

        Run("wait " + (Manager_Game.Instance.RepeatIntervalSec + 1));
        Assert.Equal(told + 2, Tellings());

        Run("click Btn_StopRepeat");
        Assert.False(Manager_Game.Instance.isAutoRepeat);
        Assert.Null(GameObject.Find("Btn_StopRepeat"));
        Assert.True(Find<Button>("Btn_ClockMode").interactable);
        // After stopping, a whole interval passes with no telling.
        Run("wait " + (Manager_Game.Instance.RepeatIntervalSec + 1));
        Assert.Equal(told + 2, Tellings());
    }

    [Fact]
    public void SwitchingAutoRepeatOffInTheSettingsStopsIt()
    {
        StartWithoutTip();
        Run("click Btn_Howto", "wait 1", "click Btn_Settings_Speak_Repeat", "click Btn_Howto_Close", "wait 1");
        Run("hold Kani", "tap menu0", "wait 5");
        Assert.True(Manager_Game.Instance.isAutoRepeat);

        // The second press switches the setting off, which stops a repeat already running and
        // greys the menu entry again.
        Run("click Btn_Howto", "wait 1", "click Btn_Settings_Speak_Repeat", "click Btn_Howto_Close", "wait 1");
        Assert.False(Manager_Game.Instance.isAutoRepeat);
        Assert.Null(GameObject.Find("Btn_StopRepeat"));
        int told = Tellings();
        Run("wait " + (Manager_Game.Instance.RepeatIntervalSec + 1));
        Assert.Equal(told, Tellings());
        Run("hold Kani");
        Assert.False(Find<Button>("Btn_Menu_RepeatSpeak").interactable);
    }

    [Fact]
    public void WhatTimeAfterSetsTheClockAndTheCrabSaysIt()
    {
        StartWithoutTip();
        Run("hold Kani", "tap menu1", "type Input_Min 45");
        Controller_Clock clock = Controller_Clock.Instance;
        // This is the minutes of the day plus 45, wrapped at 1440. From 23:30 that is 1410 + 45 =
        // 1455, which wraps to 15, so 0:15 am with the hour read as 12.
        int at = (clock.now_h * 60 + clock.now_m + 45) % 1440;
        Run("click Btn_After", "wait 0.1");

        Assert.False(clock.isClockMode);
        Assert.Equal(at / 60, clock.now_h);
        Assert.Equal(at % 60, clock.now_m);
        int h12 = at / 60 % 12 == 0 ? 12 : at / 60 % 12;
        // Times before 720 minutes are am, and the minutes are padded to two digits.
        Assert.Equal("<color=red>In 45min</color>,\nit's " + h12 + ":" + (at % 60).ToString("00") + (at < 720 ? " am." : " pm."), Said());
        Assert.Contains("[audio] voice_eng_hour_" + h12, Log);
        Assert.True(Manager_Sounds.Instance.isSaying);
        Assert.Null(GameObject.Find("WhatTimeXmin"));
        Assert.Null(GameObject.Find("Menu"));
    }

    [Fact]
    public void WhatTimeBeforeCrossesMidnightAndABadEntryDoesNothing()
    {
        Language("ja-JP");
        StartWithoutTip();
        Controller_Clock clock = Controller_Clock.Instance;
        // "0 minutes after" fixes the clock at its time in free-set mode.
        Run("hold Kani", "tap menu1", "type Input_Min 0", "click Btn_After", "wait 5");
        // This is 30 minutes more than the time of day, so going back crosses midnight to 23:30.
        // From 10:20, 620 - 650 = -30, which wraps to 1410.
        int before = clock.now_h * 60 + clock.now_m + 30;

        Run("hold Kani", "tap menu1");
        // An empty or non-numeric entry leaves the dialog open.
        foreach (string bad in new[] { "", "abc" })
        {
            Run("type Input_Min " + bad, "click Btn_Before");
            Assert.NotNull(GameObject.Find("WhatTimeXmin"));
        }
        Run("type Input_Min " + before, "click Btn_Before", "wait 1");
        Assert.Equal(23, clock.now_h);
        Assert.Equal(30, clock.now_m);
        // The Japanese bubble puts the red minutes before は and reads hour 23 as ごご11.
        Assert.Equal("<color=red>" + before + "ふん まえ</color>は、\nごご11じ 30ふん\nだよ。", Find<TextMeshProUGUI>("TimeDisp/text_time").text);
        Assert.Contains("[audio] voice_hour_11", Log);
    }
}
