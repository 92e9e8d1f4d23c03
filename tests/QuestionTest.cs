using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The question scene (issue 6): opened from the crab's menu, as a user does.</summary>
public class QuestionTest : GameTest
{
    void OpenQuestions()
    {
        StartGame();
        Run("hold Kani", "tap menu2", "wait 1");
    }

    static string Text(string PATH)
    {
        return Find<TextMeshProUGUI>(PATH).text;
    }

    /// <summary>"score/total" on the running quiz's board.</summary>
    static string Board(int QUIZ)
    {
        return Text("Canvas/Question" + QUIZ + "/ScoreBoard/Txt_Score") + "/" + Text("Canvas/Question" + QUIZ + "/ScoreBoard/Txt_Total");
    }

    /// <summary>Drags HAND's minute from FROM to TO (minutes of the day, TO may be below FROM),
    /// through a mark every 20 minutes so the finger keeps its way round.</summary>
    void DragMinutes(string HAND, int FROM, int TO)
    {
        var marks = new List<string>();
        int step = TO >= FROM ? 20 : -20;
        for (int m = FROM + step; step > 0 ? m < TO : m > TO; m += step) { marks.Add((((m % 60) + 60) % 60).ToString()); }
        marks.Add((((TO % 60) + 60) % 60).ToString());
        Run("drag " + HAND + " " + string.Join(" ", marks));
    }
}
