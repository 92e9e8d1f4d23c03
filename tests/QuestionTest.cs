/*
 * Drives the question scene through the game's own input script (Run steps such as click, drag and
 * wait) and checks it by finding objects by path and reading their texts, the score board, the
 * clock hands, the log, PlayerPrefs and ES3 saves. Each test reaches the scene through
 * OpenQuestions and then picks a quiz type and a level. Text, Board and HandsTime read state back,
 * and DragMinutes turns a span of minutes into a drag path. Quiz 1 is answered with buttons, while
 * quizzes 2 and 3 are answered by moving the minute hand and tapping the crab. The record tests
 * index ScoreRecord as [quiz-1, level-1, 0 for right or 1 for asked], as the 80/100 board shows.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The question scene: opened from the crab's menu, as a user does.</summary>
public class QuestionTest : GameTest
{
    void OpenQuestions()
    {
        StartGame();
        // The crab is held to open its menu and the second item is tapped; the one-second wait
        // comes before any test looks up the scene's objects.
        Run("hold Kani", "tap menu2", "wait 1");
    }

    static string Text(string PATH)
    {
        return Find<TextMeshProUGUI>(PATH).text;
    }

    /// <summary>"score/total" on the running quiz's board.</summary>
    static string Board(int QUIZ)
    {
        // QUIZ is the number in the Question object's name, 1 to 3; a board with 1 right out of 2
        // asked reads "1/2".
        return Text("Canvas/Question" + QUIZ + "/ScoreBoard/Txt_Score") + "/" + Text("Canvas/Question" + QUIZ + "/ScoreBoard/Txt_Total");
    }

    /// <summary>Drags HAND's minute from FROM to TO (minutes of the day, TO may be below FROM),
    /// through a mark every 20 minutes so the finger keeps its way round.</summary>
    void DragMinutes(string HAND, int FROM, int TO)
    {
        var marks = new List<string>();
        // Walks forward when TO is not below FROM and backward otherwise, so the drag goes round
        // the dial in the direction the span asks for.
        int step = TO >= FROM ? 20 : -20;
        // Each mark is the minute of the hour, kept in 0..59 even when m is negative; FROM 610 and
        // TO 900 give marks 30, 50, 10 and so on up to 50.
        for (int m = FROM + step; step > 0 ? m < TO : m > TO; m += step) { marks.Add((((m % 60) + 60) % 60).ToString()); }
        // The loop stops short of TO, so the end is added here; when FROM and TO are under 20
        // apart it is the only mark, as with 70 to 56, which gives just 56.
        marks.Add((((TO % 60) + 60) % 60).ToString());
        Run("drag " + HAND + " " + string.Join(" ", marks));
    }

    /// <summary>The time a quiz clock's hands show, as minutes of a 12-hour day (12:00 is 720);
    /// the hour hand stands at whole degrees (30 an hour, 1 every two minutes).</summary>
    static int HandsTime(string PLATE)
    {
        // Turns the angle into clockwise degrees from twelve; a hand at 0 gives 360, which the
        // modulo folds back to 0.
        int hour = (int)System.Math.Round(360f - GameObject.Find(PLATE + "/hand_hour_q1").transform.eulerAngles.z) % 360;
        // Six degrees a minute; a hand at twelve gives 60, which is folded back to 0.
        int min = (int)System.Math.Round((360f - GameObject.Find(PLATE + "/hand_min_q1").transform.eulerAngles.z) / 6f) % 60;
        // Under 30 degrees reads as 12, so twelve o'clock gives 720 rather than 0; an hour hand at
        // 95 degrees with the minute hand on 30 gives 3 * 60 + 30 = 210.
        return (hour < 30 ? 12 : hour / 30) * 60 + min;
    }

    [Fact]
    public void OpeningAsksForATypeAndCloseGoesHome()
    {
        OpenQuestions();
        Assert.True(Manager_Game.Instance.isQuestion);
        Assert.Equal(new Color(15f / 255f, 111f / 255f, 254f / 255f, 1f), Find<Image>("Canvas_Back/Background/SimpleBack").color);
        Assert.Equal("Select \nquestion type\n(Tap a button)", Text("Canvas/QuestionSelect/Kani/TimeDisp/text_time_e"));
        Assert.Null(GameObject.Find("Canvas/Question4"));

        // Quiz 2 at level 1 is started and the crab tapped twice, so a voice is playing when the
        // close button is pressed.
        Run("click Btn_Qz_2", "click Btn_Lv_1", "wait 0.2", "click Kani", "click Kani");
        Assert.True(Manager_Sounds.Instance.isSaying);
        // Only the log lines written by the close are checked, counted from this point.
        int before = Log.Count;
        Run("click Btn_Close");
        Assert.False(Manager_Sounds.Instance.isSaying);
        List<string> closing = Log.GetRange(before, Log.Count - before);
        Assert.Contains("[analytics] event Close_Question button Scene_Question 1", closing);
        Assert.Contains("[ads] banner show", closing);
        Assert.Equal(1, PlayerPrefs.GetInt("InterstitialCount"));
        // The home-screen checks come after this short wait.
        Run("wait 0.1");
        Assert.False(Manager_Game.Instance.isQuestion);
        Assert.Null(GameObject.Find("UI_Clock_Question"));
        Assert.NotNull(GameObject.Find("Kani").GetComponent<Controller_Kani>());
    }

    [Fact]
    public void Quiz1FourTimesOneRightScoresOnce()
    {
        OpenQuestions();
        // Level 3 is chosen, and the wait comes before the hands are read.
        Run("click Btn_Qz_1", "click Btn_Lv_3", "wait 0.2", "click Kani", "click Kani", "wait 1");
        int asked = HandsTime("Canvas/Question1/clock_plate");
        // The right label is the hour with a two-digit minute, so 210 gives "3:30".
        string right = (asked / 60) + ":" + (asked % 60).ToString("00");
        var texts = new HashSet<string>();
        int rightBtn = -1;
        for (int i = 0; i < 4; i++)
        {
            string t = Text("Canvas/Question1/Btn_Answer_" + i + "/text");
            Assert.Matches(@"^\d{1,2}:\d\d$", t);
            // At level 3 no label, right or wrong, falls on a whole ten minutes.
            Assert.DoesNotMatch(@":[0-5]0$", t);
            texts.Add(t);
            if (t == right) { rightBtn = i; }
        }
        // The four labels all differ, and exactly one matches the hands.
        Assert.Equal(4, texts.Count);
        Assert.NotEqual(-1, rightBtn);

        // The right button is pressed twice; the board staying at 1/1 shows that the second press
        // scores nothing.
        Run("click Btn_Answer_" + rightBtn, "click Btn_Answer_" + rightBtn);
        Assert.Equal("1/1", Board(1));
        Assert.Equal("Great!\n(Tap here to\n next question)", Text("Canvas/Question1/Kani/TimeDisp/text_time_e"));
        Assert.Contains("[audio] voice_eng_great", Log);
        for (int i = 0; i < 4; i++) { Assert.Equal(i == rightBtn, GameObject.Find("Canvas/Question1/Btn_Answer_" + i) != null); }

        // the next question, answered wrong: the answer is shown and only its button stays
        Run("click Kani", "wait 1");
        asked = HandsTime("Canvas/Question1/clock_plate");
        right = (asked / 60) + ":" + (asked % 60).ToString("00");
        // Button 0 is the wrong pick unless it holds the answer, in which case button 1 is.
        int wrongBtn = Text("Canvas/Question1/Btn_Answer_0/text") == right ? 1 : 0;
        Run("click Btn_Answer_" + wrongBtn);
        Assert.Equal("1/2", Board(1));
        Assert.Equal("Answer is " + right + "\n(Tap here to\n next question)", Text("Canvas/Question1/Kani/TimeDisp/text_time_e"));
        Assert.Null(GameObject.Find("Canvas/Question1/Btn_Answer_" + wrongBtn));
    }

    [Fact]
    public void Quiz2HandsSetRightScoreAndThreeMissesShowTheHintInJapanese()
    {
        Language("ja-JP");
        OpenQuestions();
        Run("click Btn_Qz_2", "click Btn_Lv_1", "wait 0.2", "click Kani", "click Kani");
        var clock = Controller_Question_Clock.Instance;
        // qHour is read from the controller and used both for the expected prompt and for the
        // length of the drag below.
        int hour = clock.qHour;
        Assert.Equal("<color=red>" + hour + "じ 0ふん</color>\nはりを あわせたら\nここをタップ！", Text("Canvas/Question2/Kani/TimeDisp/text_time"));
        Assert.Contains("[audio] voice_hour_" + hour, Log);

        Run("click Kani", "click Kani", "click Kani", "click Kani", "click Kani");   // three misses (10:10 is never asked at level 1)
        // Each miss adds to the asked count only.
        Assert.Equal("0/3", Board(2));
        // The tap after three misses brings up the hint hand, which points at twelve.
        Run("click Kani");
        Image hint = Find<Image>("Canvas/Question2/clock_plate/hand_min_hint");
        Assert.True(hint.enabled);
        Assert.Equal(0f, hint.transform.eulerAngles.z % 360f, 2);

        // The hands start at 10:10, which is 610 minutes; the formula gives the forward span to
        // hour:00 in 0..719, so qHour 3 drags 290 minutes, from 610 to 900.
        DragMinutes("hand_min_q2", 610, 610 + ((hour * 60 - 610) % 720 + 720) % 720);
        Run("click Kani");
        Assert.Equal("1/4", Board(2));
        Assert.Contains("[anim] Kani Glad", Log);
        // A right answer moves on to a new hour and hides the hint again.
        Assert.NotEqual(hour, clock.qHour);
        Assert.False(hint.enabled);
    }

    /// <summary>Reads "What time is X minutes after/before H:MM ?" and gives the answer without
    /// folding the hour, as the check wants it (12:50 + 30 is 13:20).</summary>
    int AskedQuiz3(string EXPECTED)
    {
        string text = Text("Canvas/Question3/Kani/TimeDisp/text_time_e");
        Match m = Regex.Match(text, @"<color=red>(\d+) minutes</color>\n<color=\w+>(after|before)</color> (\d+):(\d\d) \?");
        Assert.True(m.Success, text);
        Assert.Equal(EXPECTED, m.Groups[1].Value + " " + m.Groups[2].Value + " " + m.Groups[3].Value + ":" + m.Groups[4].Value);
        // Hour times 60 plus minute, without reducing the hour, so "12:50" gives 770 and "1:10"
        // gives 70 as starting points for DragMinutes.
        return int.Parse(m.Groups[3].Value) * 60 + int.Parse(m.Groups[4].Value);
    }

    [Fact]
    public void Quiz3CarriesTheHourOver12EitherWay()
    {
        OpenQuestions();
        Run("click Btn_Qz_3");
        // The seed is set after the type is chosen and before the level, so the level's question
        // comes from it; seed 31 gives 26 minutes after 12:50.
        Random.InitState(31);
        Run("click Btn_Lv_2", "wait 0.2", "click Kani", "click Kani", "click Kani");
        int start = AskedQuiz3("26 after 12:50");
        Assert.Equal(12 * 60 + 50, Controller_Question_Clock.Instance.now_h * 60 + Controller_Question_Clock.Instance.now_m);
        // Tapping before the hands move counts as a miss, which is why the board later reads 1/2.
        Run("click Kani");
        Assert.Equal("Try a bit more\n(Tap here to retry)", Text("Canvas/Question3/Kani/TimeDisp/text_time_e"));
        Run("click Kani");
        // Dragging from 770 to 796 crosses 780, and the clock's hour becomes 13 rather than 1.
        DragMinutes("hand_min_q3", start, start + 26);
        Assert.Equal(13, Controller_Question_Clock.Instance.now_h);
        Run("click Kani");
        Assert.Equal("1/2", Board(3));
        Assert.Equal("Great!\n(Tap here to\n next question)", Text("Canvas/Question3/Kani/TimeDisp/text_time_e"));

        // Back on the level menu; the same quiz and level keep their board, which goes on to 2/3.
        Run("click Btn_UpLayer");
        Random.InitState(35);
        Run("click Btn_Lv_2", "wait 0.2");
        start = AskedQuiz3("14 before 1:10");
        // Dragging from 70 down to 56 crosses the hour backward, which leaves the hour at 0.
        DragMinutes("hand_min_q3", start, start - 14);
        Assert.Equal(0, Controller_Question_Clock.Instance.now_h);
        Run("click Kani");
        Assert.Equal("2/3", Board(3));
    }

    [Fact]
    public void RecordsAreSavedAfterEachAnswerAndTheRunningOneResets()
    {
        OpenQuestions();
        // One answer on button 0, right or wrong, is enough for the save; index 1 of the last axis
        // is the asked count.
        Run("click Btn_Qz_1", "click Btn_Lv_1", "wait 0.2", "click Kani", "click Kani", "click Btn_Answer_0");
        string board = Board(1);
        Assert.Equal(1, ES3.Load<int[,,]>("ScoreRecord")[0, 0, 1]);

        Restart();
        Run("hold Kani", "tap menu2", "wait 1", "click Btn_Qz_1");
        // The delete button is absent until a level is chosen.
        Assert.Null(GameObject.Find("Canvas/Btn_DeleteScore"));
        Run("click Btn_Lv_1");
        Assert.Equal(board, Board(1));
        // This change to quiz 2, level 3 is made in memory only and is never saved; it shows up in
        // the file after the reset, so the reset saves the whole array.
        Manager_Game.Instance.ScoreRecord[1, 2, 0] = 5;
        Run("click Btn_DeleteScore");
        Assert.Equal("Reset the record of\n\"What time is it now?\"\nEASY?", Text("Canvas/Popup_CheckResetRecord/Txt_Message"));
        Run("click Btn_Yes");
        Assert.Null(GameObject.Find("Canvas/Popup_CheckResetRecord"));
        Assert.Equal("0/0", Board(1));
        int[,,] saved = ES3.Load<int[,,]>("ScoreRecord");
        Assert.Equal(0, saved[0, 0, 1]);
        Assert.Equal(5, saved[1, 2, 0]);
    }

    [Fact]
    public void CountStartsOverAfter100AndTheTypeMenuResetsEveryRecord()
    {
        OpenQuestions();
        for (int quiz = 0; quiz < 3; quiz++)
        {
            // Level 1 of each quiz is set to 80 right out of 100 asked; one more answer must start
            // both counts over.
            Manager_Game.Instance.ScoreRecord[quiz, 0, 0] = 80;
            Manager_Game.Instance.ScoreRecord[quiz, 0, 1] = 100;
        }
        // This record sits on another level, which only the full reset clears.
        Manager_Game.Instance.ScoreRecord[2, 1, 0] = 3;
        Run("click Btn_Qz_1", "click Btn_Lv_1");
        Assert.Equal("80/100", Board(1));
        Run("wait 1");
        int asked = HandsTime("Canvas/Question1/clock_plate");
        // A wrong button is picked in the same way as in the earlier test.
        Run("click Btn_Answer_" + (Text("Canvas/Question1/Btn_Answer_0/text") == (asked / 60) + ":" + (asked % 60).ToString("00") ? 1 : 0));
        Assert.Equal("0/1", Board(1));

        // a miss in quiz 2 (10:10 is never asked at level 1) and in quiz 3 (the hands still show the start)
        Run("click Btn_UpLayer", "click Btn_UpLayer", "click Btn_Qz_2", "click Btn_Lv_1", "wait 0.2", "click Kani");
        Assert.Equal("0/1", Board(2));
        Run("click Btn_UpLayer", "click Btn_UpLayer", "click Btn_Qz_3", "click Btn_Lv_1", "wait 0.2", "click Kani");
        Assert.Equal("0/1", Board(3));
        int[,,] stored = ES3.Load<int[,,]>("ScoreRecord");
        // The saved right counts for level 1 are 0 in all three quizzes.
        Assert.Equal(new[] { 0, 0, 0 }, new[] { stored[0, 0, 0], stored[1, 0, 0], stored[2, 0, 0] });

        // On the type menu, the delete button asks to reset every record.
        Run("click Btn_UpLayer", "click Btn_UpLayer", "click Btn_DeleteScore");
        Assert.Equal("Reset\nall records?", Text("Canvas/Popup_CheckResetRecord/Txt_Message"));
        Run("click Btn_Yes");
        foreach (int value in ES3.Load<int[,,]>("ScoreRecord")) { Assert.Equal(0, value); }
    }

    [Fact]
    public void BackGoesToTheLevelMenuWithHandsAndHintsPutBackThenToTheTypeMenu()
    {
        Language("ja-JP");
        OpenQuestions();
        Run("click Btn_Qz_3", "click Btn_Lv_2", "wait 0.2", "click Kani", "click Kani", "click Kani");
        Assert.Equal("ふつう", Text("Canvas/Btn_UpLayer/Txt_Level"));
        Run("click Kani", "click Kani", "click Kani", "click Kani", "click Kani", "click Kani");   // three misses, then the hint
        Image hint = Find<Image>("Canvas/Question3/clock_plate/hand_min_hint_q3");
        Assert.True(hint.enabled);

        // One press leaves the question for the level menu: the hint is hidden, the hands go back
        // to 10:10, the level label is emptied and no interstitial is counted.
        Run("click Btn_UpLayer");
        Assert.NotNull(GameObject.Find("Canvas/LevelSelect"));
        Assert.Null(GameObject.Find("Canvas/Question3"));
        Assert.False(hint.enabled);
        Assert.Equal(10 * 60 + 10, Controller_Question_Clock.Instance.now_h * 60 + Controller_Question_Clock.Instance.now_m);
        Assert.Equal(string.Empty, Text("Canvas/Btn_UpLayer/Txt_Level"));
        Assert.Equal(0, PlayerPrefs.GetInt("InterstitialCount"));

        // The misses left behind don't carry over: the next question's hands show its time.
        Run("click Btn_Lv_2", "wait 0.2");
        Controller_Question_Clock clock = Controller_Question_Clock.Instance;
        Assert.Equal(clock.qHour * 60 + clock.qMin, clock.now_h * 60 + clock.now_m);
        Run("click Btn_UpLayer", "click Btn_UpLayer");
        Assert.NotNull(GameObject.Find("Canvas/QuestionSelect"));
        Assert.Null(GameObject.Find("Canvas/Btn_UpLayer"));
        // Reaching the type menu counts one interstitial.
        Assert.Equal(1, PlayerPrefs.GetInt("InterstitialCount"));
    }
}
