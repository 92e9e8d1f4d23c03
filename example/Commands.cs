using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using HedgehogTeam.EasyTouch;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The frame loop and the typed commands: what a finger and the Unity player do for the game.
/// Frames step at a fixed 0.02 s of game time; every command but wait, show and quit is followed by
/// one frame.
/// </summary>
public static class Commands
{
    public const float STEP = 0.02f;

    /// <summary>Registers the scenes, loads Scene_Home and runs its first frame.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("Scene_Home");
        Frame();
    }

    /// <summary>Runs one command line; false on quit.</summary>
    public static bool Execute(string LINE)
    {
        string line = (LINE ?? string.Empty).Trim();
        if (line.Length == 0 || line.StartsWith("#")) { return true; }
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string verb = words[0].ToLowerInvariant();
        try
        {
            switch (verb)
            {
                case "quit":
                case "exit":
                    return false;
                case "wait":
                    Wait(words.Length > 1 ? ParseFloat(words[1]) : STEP);
                    return true;
                case "show":
                    Console.Out.Write(Show());
                    return true;
                case "click":
                    Need(words, 2);
                    Act(words[1], go => Host.Click(go));
                    break;
                case "tap":
                    if (words.Length < 2) { EasyTouch.RaiseSimpleTap(new Gesture()); }   // on empty screen: no UI element picked
                    else { Act(words[1], go => EasyTouch.RaiseSimpleTap(GestureOn(go, go.transform.position))); }
                    Frames(2);
                    break;
                case "hold":
                    Need(words, 2);
                    Act(words[1], go => EasyTouch.RaiseLongTap(GestureOn(go, go.transform.position)));
                    Frames(2);
                    break;
                case "drag":
                    Need(words, 3);
                    var marks = new List<int>();
                    for (int i = 2; i < words.Length; i++) { marks.Add(((int.Parse(words[i], CultureInfo.InvariantCulture) % 60) + 60) % 60); }
                    Act(words[1], go => Drag(go, marks));
                    break;
                case "swipe":
                    Need(words, 2);
                    Swipe(words[1].ToLowerInvariant());
                    break;
                case "type":
                    Need(words, 2);
                    string rest = line.Substring(line.IndexOf(words[1], words[0].Length, StringComparison.Ordinal) + words[1].Length).Trim();
                    Act(words[1], go => Type(go, rest));
                    break;
                default:
                    Console.Out.WriteLine("unknown command: " + verb + " (click, tap, hold, drag, swipe, type, wait, show, quit)");
                    return true;
            }
        }
        catch (FormatException e)
        {
            Console.Out.WriteLine("bad command: " + line + " (" + e.Message + ")");
            return true;
        }
        Frame();
        return true;
    }

    // ------------------------------------------------------------------ frames

    static void Frame() { Host.Step(STEP); }

    static void Frames(int N)
    {
        for (int i = 0; i < N; i++) { Frame(); }
    }

    static void Wait(float SECONDS)
    {
        int n = (int)Math.Round(SECONDS / STEP);
        Frames(Math.Max(n, 0));
    }

    // ------------------------------------------------------------------ input

    static void Need(string[] WORDS, int N)
    {
        if (WORDS.Length < N) { throw new FormatException("missing argument"); }
    }

    static float ParseFloat(string S)
    {
        return float.Parse(S, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    /// <summary>Runs ACTION on the active object named NAME (or path "A/B").</summary>
    static void Act(string NAME, Action<GameObject> ACTION)
    {
        GameObject go = GameObject.Find(NAME);
        if (go == null)
        {
            Console.Out.WriteLine("no active object named " + NAME);
            return;
        }
        ACTION(go);
    }

    static Gesture GestureOn(GameObject GO, Vector3 POSITION)
    {
        return new Gesture { pickedUIElement = GO, position = new Vector2(POSITION.x, POSITION.y) };
    }

    /// <summary>Touches HAND, moves the finger over its clock plate through each mark (one mark a
    /// frame, the shorter way round) and lets go.</summary>
    static void Drag(GameObject HAND, List<int> MARKS)
    {
        GameObject plate = PlateOf(HAND);
        if (plate == null)
        {
            Console.Out.WriteLine(HAND.name + " is not on a clock plate");
            return;
        }
        Vector3 pivot = HAND.transform.position;
        int cur = Mark(HAND.transform.eulerAngles.z);
        EasyTouch.RaiseTouchStart(GestureOn(HAND, pivot + Finger(cur)));
        foreach (int target in MARKS)
        {
            while (cur != target)
            {
                int forward = (target - cur + 60) % 60;
                cur = (cur + (forward <= 30 ? 1 : 59)) % 60;
                Frame();
                EasyTouch.RaiseTouchDown(GestureOn(plate, pivot + Finger(cur)));
            }
        }
        Frame();
        EasyTouch.RaiseTouchUp(GestureOn(plate, pivot + Finger(cur)));
    }

    /// <summary>Where the finger is for dial mark M: a circle around the pivot, mark 0 up and the
    /// marks clockwise (angle 90 - 6M degrees), half a mark inside M's sector.</summary>
    static Vector3 Finger(int M)
    {
        const float RADIUS = 150f;
        double rad = (90.0 - 6.0 * M + 3.0) * Math.PI / 180.0;
        return new Vector3((float)(RADIUS * Math.Cos(rad)), (float)(RADIUS * Math.Sin(rad)), 0);
    }

    /// <summary>The dial mark (0-59) a z angle points at.</summary>
    static int Mark(float Z)
    {
        return ((int)Math.Round(((360f - Z) % 360f) / 6f)) % 60;
    }

    /// <summary>The object named clock_plate that the hand sits on (an ancestor, or a child of one).</summary>
    static GameObject PlateOf(GameObject HAND)
    {
        for (Transform t = HAND.transform; t != null; t = t.parent)
        {
            if (t.name == "clock_plate") { return t.gameObject; }
            Transform child = t.Find("clock_plate");
            if (child != null && child.gameObject.activeInHierarchy) { return child.gameObject; }
        }
        return null;
    }

    static void Swipe(string WAY)
    {
        var howto = (Controller_Howto)UnityEngine.Object.FindObjectOfType(typeof(Controller_Howto));
        if (howto == null)
        {
            Console.Out.WriteLine("the how-to is not open");
            return;
        }
        // EasyTouch's QuickSwipe component, wired in the inspector.
        if (WAY == "left") { howto.OnSwipeLeft(); }
        else if (WAY == "right") { howto.OnSwipeRight(); }
        else { Console.Out.WriteLine("swipe left or swipe right"); }
    }

    /// <summary>Text into an input field (or a value onto a slider).</summary>
    static void Type(GameObject GO, string TEXT)
    {
        TMP_InputField field = GO.GetComponent<TMP_InputField>();
        Slider slider = GO.GetComponent<Slider>();
        if (field != null) { field.text = TEXT; }
        else if (slider != null) { slider.value = ParseFloat(TEXT); }
        else { Console.Out.WriteLine(GO.name + " takes no text"); }
    }

    // ------------------------------------------------------------------ show

    /// <summary>What the screen holds now: the open panels, the clock and its hands, and every
    /// visible text with its object's path.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        sb.AppendLine("=== " + Scenes.Current + " at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");

        var panels = new List<string>();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.parent != null && t.parent.parent == null && t.parent.name.StartsWith("Canvas")) { panels.Add(t.name); }
        }
        sb.AppendLine("open: " + string.Join(", ", panels));

        var clock = (Controller_Clock)UnityEngine.Object.FindObjectOfType(typeof(Controller_Clock));
        if (clock != null)
        {
            sb.AppendLine(string.Format("clock: {0}:{1:00}:{2:00} ({3})", clock.now_h, clock.now_m, clock.now_s, clock.isClockMode ? "clock mode" : "free-set mode"));
            var plate = (Controller_ClockPlate)UnityEngine.Object.FindObjectOfType(typeof(Controller_ClockPlate));
            if (plate != null)
            {
                Image image = plate.GetComponent<Image>();
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "clock plate: {0}, alpha {1:0.##}, scale {2:0.##}",
                    image.sprite != null ? image.sprite.name : "-", image.color.a, plate.transform.localScale.x));
            }
        }
        var qclock = (Controller_Question_Clock)UnityEngine.Object.FindObjectOfType(typeof(Controller_Question_Clock));
        if (qclock != null)
        {
            sb.AppendLine(string.Format("question clock: {0}:{1:00} (asked {2}:{3:00})", qclock.now_h, qclock.now_m, qclock.qHour, qclock.qMin));
        }
        var hands = new List<string>();
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
        {
            if (!image.name.StartsWith("hand_") || !image.enabled) { continue; }
            float z = image.transform.eulerAngles.z;
            float mark = ((360f - z) % 360f) / 6f;
            hands.Add(image.name + " " + mark.ToString("0.#", CultureInfo.InvariantCulture));
        }
        if (hands.Count > 0) { sb.AppendLine("hands (dial marks 0-60): " + string.Join(", ", hands)); }

        var howto = (Controller_Howto)UnityEngine.Object.FindObjectOfType(typeof(Controller_Howto));
        if (howto != null)
        {
            // The pages sit side by side; the strip's x is (2 - page) * 750.
            float x = howto.transform.Find("images").localPosition.x;
            sb.AppendLine("how-to page: " + (2 - (int)Math.Round(x / 750f)) + " of 0-5" + (howto.isMoving ? " (sliding)" : ""));
        }

        var sounds = (Manager_Sounds)UnityEngine.Object.FindObjectOfType(typeof(Manager_Sounds));
        if (sounds != null && sounds.isSaying) { sb.AppendLine("speaking the time"); }

        foreach (TextMeshProUGUI text in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>())
        {
            if (!text.enabled || string.IsNullOrEmpty(text.text) || !OnScreen(text.transform)) { continue; }
            sb.AppendLine(Path(text.transform) + ": " + text.text.Replace("\n", " / "));
        }
        return sb.ToString();
    }

    /// <summary>Inside the 750 x 1334 canvas the scenes are laid out on (how-to pages slid aside are not).</summary>
    static bool OnScreen(Transform T)
    {
        Vector3 p = T.position;
        return Math.Abs(p.x) < 375f && Math.Abs(p.y) <= 667f;
    }

    static string Path(Transform T)
    {
        string path = T.name;
        for (Transform p = T.parent; p != null; p = p.parent) { path = p.name + "/" + path; }
        return path;
    }
}
