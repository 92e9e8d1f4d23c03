/*
 * Builds the two scenes' object trees in code, with names, parents, positions, components and
 * inspector fields for the game's scripts. Register hands Host one builder per scene name, so a
 * load of that name runs BuildHome or BuildQuestion. Each builder records its name in Current,
 * creates the managers, and then creates objects through the small helpers Obj, Img, Txt, Btn and
 * BtnScript, which stack up: a button is an image is a named object. Creation order matters in
 * several places, because a script's Awake or Start may look up, hide or show objects made before
 * or after it. Fields that point at other objects are filled only once those objects exist.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The two scenes as the Unity editor would hold them: every object, name, child path, component
/// and inspector value that the scripts in src/ look up, with blank placeholder sprites and silent
/// placeholder clips. Only objects and inspector values are made here; the scripts do the rest.
/// </summary>
public static class Scenes
{
    /// <summary>The name of the scene built last.</summary>
    public static string Current = string.Empty;

    /// <summary>
    /// This must run before any scene is loaded; Commands.Start calls it before it loads
    /// Scene_Home. The names here must match the strings given to SceneManager.LoadScene.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("Scene_Home", BuildHome);
        Host.RegisterScene("Scene_Question", BuildQuestion);
    }

    // ------------------------------------------------------------------ placeholders

    /// <summary>A blank named sprite (1x1 texture), as an imported image would be.</summary>
    public static Sprite Sprite(string NAME)
    {
        // Every call makes a fresh 1x1 texture and sprite with its pivot at the centre, so two
        // calls with the same name give two different objects. The name is what Commands.Show
        // prints as the clock plate's sprite.
        Sprite s = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        s.name = NAME;
        return s;
    }

    /// <summary>
    /// Names run from NAME_0 to NAME_{COUNT-1}. For example, Sprites("bird", 4) gives bird_0 to
    /// bird_3. A COUNT of 0 gives an empty array.
    /// </summary>
    static Sprite[] Sprites(string NAME, int COUNT)
    {
        var list = new Sprite[COUNT];
        for (int i = 0; i < COUNT; i++) { list[i] = Sprite(NAME + "_" + i); }
        return list;
    }

    /// <summary>A silent clip of SECONDS, named for what it says.</summary>
    public static AudioClip Clip(string NAME, float SECONDS)
    {
        // The sample count is SECONDS times FREQ, truncated. For example, 0.6 s gives 4800 mono
        // samples, so each clip lasts SECONDS to within 1/8000 s.
        const int FREQ = 8000;
        return AudioClip.Create(NAME, (int)(SECONDS * FREQ), 1, FREQ, false);
    }

    // ------------------------------------------------------------------ object helpers

    static GameObject Obj(string NAME, Transform PARENT, float X = 0, float Y = 0)
    {
        // A null PARENT leaves the object at the scene root. SetParent with false keeps local
        // values, so the position set next is measured from the parent. z is always 0.
        var go = new GameObject(NAME);
        if (PARENT != null) { go.transform.SetParent(PARENT, false); }
        go.transform.localPosition = new Vector3(X, Y, 0);
        return go;
    }

    /// <summary>
    /// With no SPRITE given, the image gets a blank sprite named after the object itself. As a
    /// result, every Image made here has a sprite with a name.
    /// </summary>
    static Image Img(string NAME, Transform PARENT, float X = 0, float Y = 0, Sprite SPRITE = null)
    {
        Image image = Obj(NAME, PARENT, X, Y).AddComponent<Image>();
        image.sprite = SPRITE ?? Sprite(NAME);
        return image;
    }

    /// <summary>
    /// TEXT defaults to empty, and Commands.Show skips empty texts, so such labels stay out of its
    /// listing until a script fills them.
    /// </summary>
    static TextMeshProUGUI Txt(string NAME, Transform PARENT, float X = 0, float Y = 0, string TEXT = "")
    {
        TextMeshProUGUI text = Obj(NAME, PARENT, X, Y).AddComponent<TextMeshProUGUI>();
        text.text = TEXT;
        return text;
    }

    /// <summary>An image with a Button whose onClick is wired to ONCLICK, as in the inspector.</summary>
    static Button Btn(string NAME, Transform PARENT, float X, float Y, UnityAction ONCLICK)
    {
        // With a null ONCLICK the button has no listener. BtnScript relies on this, so that its
        // own listener is the only one.
        Image image = Img(NAME, PARENT, X, Y);
        Button button = image.gameObject.AddComponent<Button>();
        if (ONCLICK != null) { button.onClick.AddListener(ONCLICK); }
        return button;
    }

    /// <summary>A script on an image object, with a Button whose onClick calls TAP on the script.</summary>
    static T BtnScript<T>(string NAME, Transform PARENT, float X, float Y, System.Action<T> TAP) where T : MonoBehaviour
    {
        // The listener is added after AddComponent, so the lambda captures the script that sits on
        // the button's own object. A click then calls TAP on that component.
        Button button = Btn(NAME, PARENT, X, Y, null);
        T script = button.gameObject.AddComponent<T>();
        button.onClick.AddListener(() => TAP(script));
        return script;
    }

    /// <summary>A crab: image, Animator, the talk box TimeDisp with text_time (Japanese) and
    /// text_time_e (English), and TapTarget where the tap sign points.</summary>
    static GameObject Crab(string NAME, Transform PARENT, float X, float Y, bool TAPTARGET)
    {
        // Each crab gets its own sprite named kani. TimeDisp sits 230 above the crab.
        GameObject kani = Img(NAME, PARENT, X, Y, Sprite("kani")).gameObject;
        kani.AddComponent<Animator>();
        GameObject talkBox = Img("TimeDisp", kani.transform, 0, 230, Sprite("talkbox")).gameObject;
        Txt("text_time", talkBox.transform);
        Txt("text_time_e", talkBox.transform);
        // TapTarget sits at (60, 200) from the crab. It exists only when TAPTARGET is true; the
        // quiz-type menu's crab passes false.
        if (TAPTARGET) { Obj("TapTarget", kani.transform, 60, 200); }
        return kani;
    }

    /// <summary>The answer popup and the tap sign on the canvas, and their controller
    /// (Controller_Question_Response, on its own object), used in both scenes.</summary>
    static void ResponsePopup(Transform CANVAS)
    {
        // The controller sits on its own root object. The panels it drives, Response and Sign_Tap,
        // go under CANVAS, so Commands.Show lists them as open panels.
        var response = Obj("Response_Popup", null).AddComponent<Controller_Question_Response>();

        GameObject r = Obj("Response", CANVAS, 0, 100);
        // face and textFrame start fully transparent (alpha 0).
        Img("face", r.transform, 0, 40).color = new Color(1, 1, 1, 0);
        Img("textFrame", r.transform, 0, -80).color = new Color(1, 1, 1, 0);
        Txt("text", r.transform, 0, -80);
        Txt("text_e", r.transform, 0, -80);
        var review = r.AddComponent<Controller_Response_Review>();
        review.Great = Sprite("face_great");
        review.Sad = Sprite("face_sad");
        response.Response = r;

        Image sign = Img("Sign_Tap", CANVAS, 0, 0, Sprite("sign_tap"));
        // The sign script gets the sign's own Image, so the script and the popup controller act on
        // one object.
        sign.gameObject.AddComponent<Controller_Response_SignTap>().image_sign_1 = sign;
        response.Sign_Tap = sign.gameObject;
    }

    /// <summary>The background (Controller_Background) with its sky, gradient, trees and fields.</summary>
    static Transform Background()
    {
        // The background gets its own root named Canvas_Back. Its direct children match
        // Commands.Show's test for panels (parent is a root whose name starts with Canvas), so
        // Background shows as open.
        Transform back = Obj("Canvas_Back", null).transform;
        Image image = Img("Background", back, 0, 0, Sprite("background"));
        var bg = image.gameObject.AddComponent<Controller_Background>();
        bg.imageList = Sprites("background", 2);
        bg.SimpleBack = Img("SimpleBack", image.transform).gameObject;
        bg.GradientBack = Img("GradientBack", image.transform).gameObject;
        bg.GradientBack.AddComponent<UiEffect.GradientColor>();
        bg.Tree1 = new GameObject[4];
        // Four trees sit in a row at x -300, -100, 100 and 300, all at y -450.
        for (int i = 0; i < 4; i++) { bg.Tree1[i] = Img("Tree1_" + i, image.transform, -300 + 200 * i, -450).gameObject; }
        bg.Field1 = new GameObject[2];
        // The two fields sit at y -600 and -540.
        for (int i = 0; i < 2; i++) { bg.Field1[i] = Img("Field1_" + i, image.transform, 0, -600 + 60 * i).gameObject; }
        return back;
    }

    // ------------------------------------------------------------------ lives on across loads

    /// <summary>Manager_Game first, then Manager_Sounds and the ads. Each scene holds them; a second
    /// copy destroys itself in its Awake.</summary>
    static void Managers()
    {
        // Every scene build calls this, so a load of Scene_Question makes a second set of managers
        // beside any that live on.
        Obj("Manager_Game", null).AddComponent<Manager_Game>();

        var sounds = Obj("Manager_Sounds", null).AddComponent<Manager_Sounds>();
        // A 60 s silent music clip.
        sounds.bgm = Clip("bgm_main", 60f);
        // se[] by number: SE_ID.CLOCK_TIC = 0, SE.UI = 2, SE.UI_2 = 4
        sounds.se = new AudioClip[] {
            Clip("se_clock_tic", 0.1f),   // 0 a hand moves one mark
            Clip("se_stop", 0.3f),        // 1 Btn_StopRepeat
            Clip("se_ui", 0.2f),          // 2 SE.UI: buttons, switches
            Clip("se_cancel", 0.2f),      // 3 close a popup
            Clip("se_ui_2", 0.3f),        // 4 SE.UI_2: opening the questions
            Clip("se_error", 0.3f),       // 5 play with no recording
            Clip("se_next", 0.2f),        // 6 the quiz goes on
            Clip("se_question", 0.5f),    // 7 a question is shown
            Clip("se_wrong", 0.5f),       // 8 a wrong answer (English)
        };
        // The scripts pick voice clips by index, so the array order must stay as listed.
        sounds.voice = new AudioClip[] {
            Clip("voice_hai", 0.6f),              // 0
            Clip("voice_un", 0.6f),               // 1
            Clip("voice_atari", 0.8f),            // 2 あたり！
            Clip("voice_awatenaide", 1.5f),       // 3 あわてないで ゆっくりかんがえて
            Clip("voice_are", 0.8f),              // 4 あれ〜？
            Clip("voice_mouchotto_ganbarou", 1.2f), // 5 もうちょっと がんばろう
            Clip("voice_hint", 1.0f),             // 6 ヒント
            Clip("voice_yattane", 0.8f),          // 7 やったね！
            Clip("voice_ieei", 0.8f),             // 8 いえ〜い！
        };
        sounds.voice_Eng = new AudioClip[] {
            Clip("voice_eng_yes", 0.6f),          // 0
            Clip("voice_eng_ok", 0.6f),           // 1
            Clip("voice_eng_good", 0.8f),         // 2
            Clip("voice_eng_great", 0.8f),        // 3 Great!
            Clip("voice_eng_try_more", 1.0f),     // 4 Try a bit more
        };
        // Time parts as Controller_UserVoiceList.voiceText orders them: 0 start message, 1 am, 2 pm,
        // 2 + hour (1..12), 15 + minute (0..59), 75 close message (Japanese only).
        var jp = new List<AudioClip> { Clip("voice_imawa", 0.7f), Clip("voice_gozen", 0.6f), Clip("voice_gogo", 0.6f) };
        // Both lists start with the start message, am and pm at 0 to 2. The loops then add hours
        // at 3 to 14 and minutes at 15 to 74. For example, 3:07 pm uses index 2, 2 + 3 = 5 and 15
        // + 7 = 22.
        var en = new List<AudioClip> { Clip("voice_eng_its", 0.5f), Clip("voice_eng_am", 0.5f), Clip("voice_eng_pm", 0.5f) };
        for (int h = 1; h <= 12; h++)
        {
            jp.Add(Clip("voice_hour_" + h, 0.6f));
            en.Add(Clip("voice_eng_hour_" + h, 0.5f));
        }
        for (int m = 0; m < 60; m++)
        {
            jp.Add(Clip("voice_min_" + m, 0.8f));
            en.Add(Clip("voice_eng_min_" + m, 0.6f));
        }
        // Only the Japanese list gets index 75, so timeVoice holds 76 clips and timeVoice_Eng
        // holds 75.
        jp.Add(Clip("voice_dayo", 0.5f));
        sounds.timeVoice = jp.ToArray();
        sounds.timeVoice_Eng = en.ToArray();

        // The ad controller gets a root object of its own, and no fields are set.
        Obj("AdMob", null).AddComponent<Controller_AdMob>();
    }

    // ------------------------------------------------------------------ Scene_Home

    static void BuildHome()
    {
        // Current is set before anything else, so Commands.Show can report the scene name once
        // this build has run.
        Current = "Scene_Home";
        Managers();
        Obj("Scene_Home", null).AddComponent<Scene_Home>();

        // ---- background and scenery (windows in ms of the day)
        Transform back = Background();
        // Scenery is a child of Canvas_Back, so Commands.Show also lists it as an open panel.
        Transform scenery = Obj("Scenery", back).transform;
        for (int i = 1; i <= 3; i++)
        {
            // Cloud i gets myNum i and sits at y 450 - 80i, which gives 370, 290 and 210.
            Img("Cloud_" + i, scenery, 0, 450 - 80 * i, Sprite("cloud")).gameObject.AddComponent<Controller_Cloud>().myNum = i;
        }
        // Bird_0 has a zero window and an interval of 60. Birds 1 and 2 get the windows 6:00 to
        // 6:10 and 16:00 to 16:10 with interval 0.
        AddBird(scenery, "Bird_0", 0, 0, 0, 60, -500, 350);
        AddBird(scenery, "Bird_1", 1, Msec(6, 0), Msec(6, 10), 0, -500, 300);
        AddBird(scenery, "Bird_2", 2, Msec(16, 0), Msec(16, 10), 0, -500, 320);
        var bat = Img("Bat", scenery, 0, 0).gameObject.AddComponent<Controller_Bat>();
        bat.sprites = Sprites("bat", 2);
        // The window runs from 18:00 to 18:20. In ms that is 64,800,000 to 66,000,000.
        SetWindow(bat, 0, Msec(18, 0), Msec(18, 20), -400, 380);
        for (int i = 0; i < 3; i++)
        {
            // The three carps start off to the left at x -500, at y 250, 210 and 170.
            Img("FlyingCarp_" + i, scenery, -500, 250 - 40 * i).gameObject.AddComponent<Controller_FlyingCarp>().sprites = Sprites("carp", 4);
        }
        var ghost = Img("Ghost", scenery, 0, 0).gameObject.AddComponent<Controller_Ghost>();
        // The ghost's window is 20:00 to 20:30 and the pumpkin's is 19:00 to 19:30. Their fields
        // are set directly, with no helper.
        ghost.startMsec = Msec(20, 0); ghost.endMsec = Msec(20, 30); ghost.startX = -300; ghost.startY = -200;
        var pumpkin = Img("Pumpkin", scenery, 0, 0).gameObject.AddComponent<Controller_Pumpkin>();
        pumpkin.startMsec = Msec(19, 0); pumpkin.endMsec = Msec(19, 30); pumpkin.startX = -200; pumpkin.startY = -520;
        for (int i = 0; i < 2; i++)
        {
            Img("ShootingStar_" + i, scenery, 250, 500).gameObject.AddComponent<Controller_ShootingStar>().sprites = Sprites("star", 4);
        }

        // The direct children of this root are what Commands.Show reports as the open panels.
        Transform canvas = Obj("Canvas", null).transform;

        // ---- gray back for the tips (UI_Clock.GrayBack)
        GameObject grayBack = Img("GrayBack", canvas).gameObject;
        // Half-transparent black.
        grayBack.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);

        // ---- the crab (before the clock: UI_Clock.Start shows a tip through it after its Start)
        GameObject kani = Crab("Kani", canvas, -180, -420, true);
        // Title_TalkBox is found through the TimeDisp child that Crab made, and TapTarget exists
        // because this crab passed true.
        var ckani = kani.AddComponent<Controller_Kani>();
        GameObject titleTalkBox = Img("Title_TalkBox", kani.transform.Find("TimeDisp"), 0, 90).gameObject;
        ckani.Title_TalkBox = titleTalkBox;
        ckani.Title_Hint = Txt("Title_Hint", titleTalkBox.transform);
        ckani.TapTarget = kani.transform.Find("TapTarget").gameObject;
        // The language button is a child of the crab, at (120, -120) from it.
        var lang = BtnScript<Btn_Lang>("Btn_Lang", kani.transform, 120, -120, s => s.OnMouseDown());
        lang.pJapanese = Sprite("btn_lang_japanese");
        lang.pEnglish = Sprite("btn_lang_english");
        ckani.Btn_Lang = lang.gameObject;

        // ---- the clock
        GameObject clock = Obj("Clock", canvas, 0, 200);
        // UI_Clock and Controller_Clock share the Clock object.
        var uiClock = clock.AddComponent<UI_Clock>();
        clock.AddComponent<Controller_Clock>();
        // The plate must be named clock_plate, because Commands.PlateOf finds it by that name when
        // a hand is dragged. Each hand's direct parent is the plate, so the walk up from the hand
        // finds it in one step.
        Image plate = Img("clock_plate", clock.transform);
        var cplate = plate.gameObject.AddComponent<Controller_ClockPlate>();
        cplate.pFine = Sprite("clock_plate_fine");
        cplate.pRough = Sprite("clock_plate_rough");
        // The hand_ prefix is what Commands.Show uses to list the hands and read their dial marks.
        Img("hand_hour", plate.transform).gameObject.AddComponent<Hand_Hour>();
        Img("hand_min", plate.transform).gameObject.AddComponent<Hand_Min>();
        var sec = Img("hand_sec", plate.transform).gameObject.AddComponent<Hand_Sec>();
        sec.pUp = Sprite("hand_sec_up");
        sec.pDown = Sprite("hand_sec_down");
        var mode = BtnScript<Btn_ClockMode>("Btn_ClockMode", clock.transform, -280, -300, s => s.OnMouseDown());
        mode.pClockOn_J = Sprite("btn_clock_on_j");
        mode.pClockOn_E = Sprite("btn_clock_on_e");
        mode.pClockOff_J = Sprite("btn_clock_off_j");
        mode.pClockOff_E = Sprite("btn_clock_off_e");
        var scale = BtnScript<Btn_ClockScale>("Btn_ClockScale", clock.transform, 280, -300, s => s.OnMouseDown());
        scale.isFine = false; // the plate starts rough, the button offers fine
        scale.pFine_J = Sprite("btn_fine_j");
        scale.pFine_E = Sprite("btn_fine_e");
        scale.pRough_J = Sprite("btn_rough_j");
        scale.pRough_E = Sprite("btn_rough_e");
        var howto = BtnScript<Btn_Howto>("Btn_Howto", clock.transform, 280, 300, s => s.OnMouseDown());
        howto.pJ = Sprite("btn_howto_j");
        howto.pE = Sprite("btn_howto_e");
        // These fields are filled only after the clock, plate, buttons and GrayBack all exist.
        uiClock.Clock = clock;
        uiClock.ClockPlate = plate.gameObject;
        uiClock.Btn_Howto = howto.gameObject;
        uiClock.Btn_ClockScale = scale.gameObject;
        uiClock.Btn_FreeLock = mode.gameObject;
        uiClock.GrayBack = grayBack;

        // This button sits on the canvas, not under the clock, and the crab's controller holds it.
        var scalePlate = BtnScript<Btn_ScalePlate>("Btn_ScalePlate", canvas, 300, -560, s => s.OnMouseDown());
        scalePlate.pMax = Sprite("btn_scale_max");
        scalePlate.pMin = Sprite("btn_scale_min");
        ckani.Btn_ScalePlate = scalePlate.gameObject;

        // ---- the crab's menu (active at load: Btn_Menu_* and Btn_ScalePlate find it in Awake,
        // Controller_Popup hides it in Start)
        GameObject menu = Img("Menu", canvas, 150, -300).gameObject;
        // The entries sit at y 120, 0 and -120, with their text objects named menu0, menu1 and
        // menu2.
        MenuEntry<Btn_Menu_RepeatSpeak>(menu.transform, "Btn_Menu_RepeatSpeak", "menu0", 120);
        MenuEntry<Btn_Menu_WhatTimeMin>(menu.transform, "Btn_Menu_WhatTimeMin", "menu1", 0);
        MenuEntry<Btn_Menu_Question>(menu.transform, "Btn_Menu_Question", "menu2", -120);

        // ---- after the clock: Controller_Clock.Start hides it
        var stop = BtnScript<Btn_StopRepeat>("Btn_StopRepeat", canvas, 250, -150, s => s.OnMouseDown());
        // An empty label under the stop button.
        Txt("text", stop.transform);

        // ---- popups: the menu and the input panels
        Obj("Popup", null).AddComponent<Controller_Popup>();
        Obj("InputUI", null).AddComponent<Controller_InputUI>();
        GameObject whatTime = Img("WhatTimeXmin", canvas, 0, 0).gameObject;
        var cwhat = whatTime.AddComponent<Controller_WhatTimeXmin>();
        GameObject input = Img("Input_Min", whatTime.transform, 0, 80).gameObject;
        // Commands' type command sets the text of this TMP_InputField when it is given the name
        // Input_Min.
        cwhat.Input_Min = input.AddComponent<TMP_InputField>();
        // After passes true and Before passes false to the same handler.
        Btn("Btn_After", whatTime.transform, -120, -60, () => cwhat.OnBtnWhatTime(true));
        Btn("Btn_Before", whatTime.transform, 120, -60, () => cwhat.OnBtnWhatTime(false));
        Btn("Btn_CloseWhatTime", whatTime.transform, 250, 200, cwhat.OnBtnClose);

        ResponsePopup(canvas);

        // ---- the ad banner
        var ad = BtnScript<Btn_Ad_Rect>("Btn_Ad_Rect", canvas, 0, -600, s => s.OnMouseDown());
        // imageObj is the Image that Btn put on the banner object.
        ad.imageObj = ad.GetComponent<Image>();

        // The settings screen is built last on this canvas.
        Setting(canvas);
    }

    static void MenuEntry<T>(Transform MENU, string NAME, string TEXT, float Y) where T : MonoBehaviour
    {
        // Taps reach the entries through EasyTouch on their text (menu0..menu2), not the Button.
        Btn(NAME, MENU, 0, Y, null).gameObject.AddComponent<T>();
        // MENU.Find(NAME) reaches the entry just made, because it is a direct child of MENU.
        Txt(TEXT, MENU.Find(NAME));
    }

    /// <summary>
    /// For example, Msec(6, 10) = 21,600,000 + 600,000 = 22,200,000. Even Msec(23, 59) stays well
    /// inside int.
    /// </summary>
    static int Msec(int H, int M) { return H * 3600000 + M * 60000; }

    static void AddBird(Transform PARENT, string NAME, int NUM, int START, int END, int INTERVAL, float X, float Y)
    {
        var bird = Img(NAME, PARENT, X, Y).gameObject.AddComponent<Controller_Bird>();
        bird.sprites = Sprites("bird", 4);
        bird.myNum = NUM;
        bird.startMsec = START;
        bird.endMsec = END;
        bird.interval = INTERVAL;
        // startX and startY repeat the local position the bird object was created at.
        bird.startX = X;
        bird.startY = Y;
    }

    /// <summary>
    /// Only the bat uses this, with NUM 0.
    /// </summary>
    static void SetWindow(Controller_Bat BAT, int NUM, int START, int END, float X, float Y)
    {
        BAT.myNum = NUM;
        BAT.startMsec = START;
        BAT.endMsec = END;
        BAT.startX = X;
        BAT.startY = Y;
    }

    /// <summary>The how-to/settings screen: six pages (settings on page 0, the user-voice list on
    /// page 1, the how-to images on 2..5), its close button, the version text and the record popup.
    /// Active at load (Btn_Howto finds it in Awake and hides it).</summary>
    static void Setting(Transform CANVAS)
    {
        // UI_Setting and Controller_Howto share the object. Commands' swipe command finds the
        // Controller_Howto, and Commands.Show reads the images strip under it.
        GameObject setting = Img("UI_Setting", CANVAS).gameObject;
        setting.AddComponent<UI_Setting>();
        var howto = setting.AddComponent<Controller_Howto>();
        howto.sprites_J = Sprites("howto_j", 6);
        howto.sprites_E = Sprites("howto_e", 6);

        GameObject images = Obj("images", setting.transform);
        var pages = new Transform[6];
        // Page n sits at x = 750(n - 2): page 0 at -1500, page 2 at 0 and page 5 at 2250. With the
        // strip at x 0, Commands.Show computes 2 - 0 = page 2. Only the page at the centre passes
        // Commands.OnScreen, since its world x is 750 times the page number minus the page shown.
        for (int n = 0; n < 6; n++) { pages[n] = Img("image" + n, images.transform, 750 * (n - 2), 0).transform; }

        // page 0: the settings switches; each sign shows its state by its alpha
        Transform p0 = pages[0];
        // The four switches stack at y 400, 300, 200 and 100, each with its sign at x 200.
        Switch<Btn_Settings_BGM_Switch>(p0, "Btn_Settings_BGM_Switch", "Sign_BGM_Switch", 400, s => s.OnMouseDown());
        Switch<Btn_Settings_Speak_Now>(p0, "Btn_Settings_Speak_Now", "Sign_SpeakNow", 300, s => s.OnMouseDown());
        Switch<Btn_Settings_Speak_Close>(p0, "Btn_Settings_Speak_Close", "Sign_SpeakClose", 200, s => s.OnMouseDown());
        Switch<Btn_Settings_Speak_Repeat>(p0, "Btn_Settings_Speak_Repeat", "Sign_SpeakRepeat", 100, s => s.OnMouseDown());
        GameObject interval = Img("Btn_Settings_Speak_Interval", p0, 0, 0).gameObject;
        var cinterval = interval.AddComponent<Btn_Settings_Speak_Interval>();
        for (int i = 0; i < 4; i++)
        {
            // A C# for loop shares one variable across iterations. Without this copy every lambda
            // would read i after the loop, which is 4. The signs sit at x -150, -50, 50 and 150.
            int num = i;
            Btn("Sign_" + i, interval.transform, -150 + 100 * i, 0, () => cinterval.OnMouseDown(num));
        }
        var userVoice = BtnScript<Btn_Settings_UserVoice>("Btn_Settings_UserVoice", p0, 0, -100, s => s.OnMouseDown());
        // The image field is the Sign_UserVoice image at (200, 0), not the button's own image.
        userVoice.image = Img("Sign_UserVoice", userVoice.transform, 200, 0).GetComponent<Image>();
        BtnScript<Btn_Settings_Debug_Language>("Btn_Settings_Debug_Language", p0, -150, -400, s => s.OnMouseDown());
        BtnScript<Btn_Settings_Debug_DeletePrefs>("Btn_Settings_Debug_DeletePrefs", p0, 150, -400, s => s.OnMouseDown());

        // page 1: the user-voice list, one node per phrase cloned from an inactive template
        GameObject list = Obj("UserVoiceList", pages[1]);
        list.AddComponent<ScrollRect>();
        var clist = list.AddComponent<Controller_UserVoiceList>();
        howto.UserVoiceList = list;
        GameObject content = Obj("Content", list.transform);
        GameObject node = Img("VoiceNode", content.transform, 0, 0, Sprite("voice_node")).gameObject;
        // The template is inactive. GameObject.Find, which Commands.Act uses, does not reach it by
        // name.
        node.SetActive(false);
        var cnode = node.AddComponent<Controller_VoiceNode>();
        cnode.pPlay_Play = Sprite("node_play");
        cnode.pPlay_NotExist = Sprite("node_not_exist");
        Txt("Txt_Voice", node.transform, -100, 0);
        Img("Btn_Play", node.transform, 200, 0);
        clist.VoiceNode = node;

        // close button and version
        GameObject back = Obj("Btn_Back", setting.transform, 0, -560);
        // The close button sits at (0, 0) inside Btn_Back, which sits at (0, -560).
        BtnScript<Btn_Howto_Close>("Btn_Howto_Close", back.transform, 0, 0, s => s.OnMouseDown());
        Txt("ver_txt", setting.transform, 280, 620);

        // The record popup is created as a child of the settings screen and handed to the list.
        clist.Popup_Record = RecordPopup(setting.transform);
    }

    static void Switch<T>(Transform PAGE, string NAME, string SIGN, float Y, System.Action<T> TAP) where T : MonoBehaviour
    {
        T script = BtnScript<T>(NAME, PAGE, 0, Y, TAP);
        // The sign is a child of the switch button, 200 to its right.
        Img(SIGN, script.transform, 200, 0);
    }

    /// <summary>The record popup (Controller_Popup_Record with Controller_Recording), inactive
    /// until a voice node opens it.</summary>
    static GameObject RecordPopup(Transform SETTING)
    {
        GameObject popup = Img("Popup_Record", SETTING).gameObject;
        // The popup is made inactive before its components are added. Unity then holds back their
        // Awake until the popup is first activated.
        popup.SetActive(false);
        var cpopup = popup.AddComponent<Controller_Popup_Record>();
        var rec = popup.AddComponent<Controller_Recording>();
        AudioSource source = popup.AddComponent<AudioSource>();
        // The recorder plays through the AudioSource on the popup itself.
        rec.currentAsrc = source;

        cpopup.Txt_Target = Txt("Txt_Target", popup.transform, 0, 300);
        cpopup.Txt_Seconds = Txt("Txt_Seconds", popup.transform, -200, 150);
        cpopup.Txt_RecordVol = Txt("Txt_RecordVol", popup.transform, -200, 0);

        GameObject volume = Obj("RecordVolume", popup.transform, 100, 0);
        Slider slider = volume.AddComponent<Slider>();
        // The start value is set before the listener is added, so it does not call
        // OutputVolumeChange. Later changes, including Commands' type command on RecordVolume, do.
        slider.value = 0.6f;
        slider.onValueChanged.AddListener(rec.OutputVolumeChange);
        cpopup.RecordVolume = volume;

        // The record and play buttons call the recorder directly, and their labels are children of
        // the buttons.
        Button record = Btn("Btn_Record", popup.transform, -150, -200, rec.MicStartStop);
        cpopup.Txt_BtnRecord = Txt("Txt_BtnRecord", record.transform);
        Button play = Btn("Btn_PlayRecorded", popup.transform, 150, -200, rec.PlayStopRecording);
        cpopup.Txt_BtnPlayRecorded = Txt("Txt_BtnPlayRecorded", play.transform);

        cpopup.image_BtnRecord = record.GetComponent<Image>();
        cpopup.pRec_Record = Sprite("btn_rec_record");
        cpopup.pRec_Stop = Sprite("btn_rec_stop");
        cpopup.image_BtnPlay = play.GetComponent<Image>();
        cpopup.pPlay_Play = Sprite("btn_play_play");
        cpopup.pPlay_Stop = Sprite("btn_play_stop");
        cpopup.pPlay_NotExist = Sprite("btn_play_not_exist");
        cpopup.pPlay_Gray = Sprite("btn_play_gray");
        // The recorder and the popup hold the same Image and sprites, so either one can swap the
        // record button's look.
        rec.image_BtnRecord = cpopup.image_BtnRecord;
        rec.pRec_Record = cpopup.pRec_Record;
        rec.pRec_Stop = cpopup.pRec_Stop;

        GameObject dropdown = Obj("RecordDropdown", popup.transform, 0, -320);
        Dropdown drop = dropdown.AddComponent<Dropdown>();
        // One "-" option, so the dropdown does not start empty.
        drop.options.Add(new Dropdown.OptionData { text = "-" });
        drop.onValueChanged.AddListener(rec.DropdownChanged);
        rec.recordDropdown = drop;

        // The popup has no close method in src/: the inspector wires its close button to stop
        // what runs and to hide the popup.
        Btn("Btn_ClosePopup", popup.transform, 300, 400, () =>
        {
            // Playback and recording are stopped before the popup is hidden.
            rec.Stop_PlayingAndRecording();
            popup.SetActive(false);
        });
        return popup;
    }

    // ------------------------------------------------------------------ Scene_Question

    static void BuildQuestion()
    {
        // This scene builds its own set of managers and its own background too; the returned
        // Canvas_Back is not used here.
        Current = "Scene_Question";
        Managers();
        Obj("Scene_Question", null).AddComponent<Scene_Question>();
        Background();

        Transform canvas = Obj("Canvas", null).transform;
        // A root object that Commands.Show reads for the question clock line.
        Obj("QuestionClock", null).AddComponent<Controller_Question_Clock>();

        // ---- type menu
        GameObject qselect = Obj("QuestionSelect", canvas);
        // This crab passes false, so it has no TapTarget.
        Crab("Kani", qselect.transform, -180, -420, false).AddComponent<Controller_Kani_QuestionSelect>();
        var qzTexts = new TextMeshProUGUI[3];
        for (int i = 0; i < 3; i++)
        {
            int type = i + 1;
            // type is copied for each iteration, so the buttons pass 1, 2 and 3. The y values are
            // 300, 120 and -60. Instance is read at click time, after the UI_Clock_Question object
            // made at the end of this build exists.
            Button b = Btn("Btn_Qz_" + type, qselect.transform, 0, 300 - 180 * i, () => UI_Clock_Question.Instance.SetQuestionSelect(type));
            qzTexts[i] = Txt("text", b.transform);
        }

        // ---- level menu
        GameObject lselect = Obj("LevelSelect", canvas);
        Crab("Kani", lselect.transform, -180, -420, true).AddComponent<Controller_Kani_LevelSelect>();
        var lvTexts = new TextMeshProUGUI[3];
        for (int i = 0; i < 3; i++)
        {
            int level = i + 1;
            // Same layout as the type menu; each button passes its own level 1 to 3.
            Button b = Btn("Btn_Lv_" + level, lselect.transform, 0, 300 - 180 * i, () => UI_Clock_Question.Instance.SetLevelSelect(level));
            lvTexts[i] = Txt("text", b.transform);
        }

        // ---- quiz 1: what time is it (hands shown, four answer buttons)
        GameObject q1 = Obj("Question1", canvas);
        // Plate names each quiz plate clock_plate, so Commands.Drag can find it by walking up from
        // any quiz hand.
        GameObject plate1 = Plate(q1.transform);
        Img("hand_hour_q1", plate1.transform).gameObject.AddComponent<Hand_Hour_Question1>();
        Img("hand_min_q1", plate1.transform).gameObject.AddComponent<Hand_Min_Question1>();
        var k1 = Crab("Kani", q1.transform, -180, -420, true).AddComponent<Controller_Kani_Question1>();
        k1.AnswerBtns = new GameObject[4];
        k1.AnswerBtnTexts = new TextMeshProUGUI[4];
        for (int i = 0; i < 4; i++)
        {
            int num = i;
            // i % 2 picks the column and i / 2 the row. Buttons 0 to 3 sit at (-150, -120), (150,
            // -120), (-150, -240) and (150, -240).
            Button b = Btn("Btn_Answer_" + i, q1.transform, -150 + 300 * (i % 2), -120 - 120 * (i / 2), () => Controller_Kani_Question1.Instance.CheckAnswer(num));
            k1.AnswerBtns[i] = b.gameObject;
            k1.AnswerBtnTexts[i] = Txt("text", b.transform);
        }
        k1.ScoreBoard = ScoreBoard(q1.transform);

        // ---- quiz 2: set the hands to the spoken time (hint hands after three misses)
        GameObject q2 = Obj("Question2", canvas);
        GameObject plate2 = Plate(q2.transform);
        // The hint hands and the answer hands share one plate, so a drag on any of them finds the
        // same clock_plate.
        Img("hand_hour_hint", plate2.transform).gameObject.AddComponent<Hand_Hour_Question_Hint>();
        Img("hand_min_hint", plate2.transform).gameObject.AddComponent<Hand_Min_Question_Hint>();
        Img("hand_hour_q2", plate2.transform).gameObject.AddComponent<Hand_Hour_Question2>();
        Img("hand_min_q2", plate2.transform).gameObject.AddComponent<Hand_Min_Question2>();
        Crab("Kani", q2.transform, -180, -420, true).AddComponent<Controller_Kani_Question2>().ScoreBoard = ScoreBoard(q2.transform);

        // ---- quiz 3: X minutes after/before
        GameObject q3 = Obj("Question3", canvas);
        GameObject plate3 = Plate(q3.transform);
        Img("hand_hour_hint_q3", plate3.transform).gameObject.AddComponent<Hand_Hour_Question_Hint_q3>();
        Img("hand_min_hint_q3", plate3.transform).gameObject.AddComponent<Hand_Min_Question_Hint_q3>();
        Img("hand_hour_q3", plate3.transform).gameObject.AddComponent<Hand_Hour_Question3>();
        Img("hand_min_q3", plate3.transform).gameObject.AddComponent<Hand_Min_Question3>();
        Crab("Kani", q3.transform, -180, -420, true).AddComponent<Controller_Kani_Question3>().ScoreBoard = ScoreBoard(q3.transform);

        // ---- quiz type 4: only its score board; the type menu offers 1 to 3, so it stays hidden
        GameObject q4 = Obj("Question4", canvas);
        // Inactive from the start, so GameObject.Find and Commands' commands do not reach it.
        q4.AddComponent<Controller_Kani_Question4>().ScoreBoard = ScoreBoard(q4.transform);
        q4.SetActive(false);

        // ---- the icon of the chosen type, the reset button, close and back
        Image icon = Img("Icon_QType", canvas, -280, 560);
        // Four icons, icon_qtype_0 to icon_qtype_3.
        icon.gameObject.AddComponent<Controller_Icon_QuestionType>().Qt = Sprites("icon_qtype", 4);
        // The reset button opens the check popup through the UI_Clock_Question instance.
        Button delete = Btn("Btn_DeleteScore", canvas, 250, -600, () => UI_Clock_Question.Instance._Open_Popup_CheckResetRecord());
        TextMeshProUGUI deleteText = Txt("Txt_DeleteScore", delete.transform);
        BtnScript<Btn_Close_Question>("Btn_Close", canvas, 300, 600, s => s.OnMouseDown());
        var up = BtnScript<Btn_UpLayer_Question>("Btn_UpLayer", canvas, -300, 600, s => s.OnMouseDown());
        // The level label sits 60 below the up-layer button.
        Txt("Txt_Level", up.transform, 0, -60);

        // ---- the reset popup (UI_Clock_Question.Awake hides it)
        GameObject reset = Img("Popup_CheckResetRecord", canvas).gameObject;
        reset.AddComponent<Controller_Popup_CheckResetRecord>();
        Txt("Txt_Message", reset.transform, 0, 100);
        // Yes resets the record and No closes the popup, both through the same instance.
        Btn("Btn_Yes", reset.transform, -150, -100, () => UI_Clock_Question.Instance.ResetRecord());
        Btn("Btn_No", reset.transform, 150, -100, () => UI_Clock_Question.Instance._Close_Popup_CheckResetRecord());

        ResponsePopup(canvas);

        // ---- after the panels: its Start hides them, so theirs must have run
        var ui = Obj("UI_Clock_Question", null).AddComponent<UI_Clock_Question>();
        ui.QuestionSelect = qselect;
        ui.LevelSelect = lselect;
        ui.Question1 = q1;
        ui.Question2 = q2;
        ui.Question3 = q3;
        ui.ClockPlate1 = plate1;
        ui.ClockPlate2 = plate2;
        ui.ClockPlate3 = plate3;
        // Icon_QType and IconType are given the same object.
        ui.Icon_QType = icon.gameObject;
        ui.IconType = icon.gameObject;
        ui.Btn_Qz_1 = qzTexts[0];
        ui.Btn_Qz_2 = qzTexts[1];
        ui.Btn_Qz_3 = qzTexts[2];
        ui.Btn_Lv_1 = lvTexts[0];
        ui.Btn_Lv_2 = lvTexts[1];
        ui.Btn_Lv_3 = lvTexts[2];
        ui.Btn_DeleteScore = delete.gameObject;
        ui.Txt_DeleteScore = deleteText;
        ui.Popup_CheckResetRecord = reset;
    }

    /// <summary>A quiz's clock plate, named clock_plate as the draggable hands expect.</summary>
    static GameObject Plate(Transform QUIZ)
    {
        // Each quiz's plate sits at y 250 in that quiz.
        return Img("clock_plate", QUIZ, 0, 250, Sprite("clock_plate_question")).gameObject;
    }

    static GameObject ScoreBoard(Transform QUIZ)
    {
        // The board sits at (250, 560), with the score at x -40 and the total at x 40.
        GameObject board = Img("ScoreBoard", QUIZ, 250, 560).gameObject;
        var score = board.AddComponent<Controller_Score_Question>();
        score.Txt_Score = Txt("Txt_Score", board.transform, -40, 0);
        score.Txt_Total = Txt("Txt_Total", board.transform, 40, 0);
        return board;
    }
}
