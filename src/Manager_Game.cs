/*
 * Keeps one game manager alive across scenes, holding settings and a score table. It loads the
 * saved language and scores when it starts.
 */
using TMPro;
using UnityEngine;
using DG.Tweening;

public class Manager_Game : MonoBehaviour
{
    #region Singleton
    protected static Manager_Game instance;
    public static Manager_Game Instance { get; set; }
    #endregion
    public bool isHowto;
    public int isEnableAutoRepeat = 0;//自動出題がオンかオフか
    public bool isAutoRepeat;
    public bool isQuestion;//出題中か否か
    public bool isHintOut;//Hint_Questionを展開しているか否かの監視
    public string sndLanguage = "Japanese";
    public int interstitial_interval=20; //全画面広告を(n)問ごとに出します
    public int RepeatIntervalSec = 30; //自動出題 (RepeatIntervalSec) 秒ごとに出題します
    //各モード・各難易度で正解数・不正解数・プレイ回数を記録する
    //ScoreRecord[mode,difficulty,record]
    //mode:0 (テスト時計)
    //mode:1 (なぞりの練習)
    //mode:2 (認識力テスト)
    //mode:3 (準備運動)
    //difficulty:0(レベル1~3)
    //difficulty:1(レベル4~6)
    //difficulty:2(レベル7~9)
    //record:0 (正解数)
    //record:1 (不正解数)
    public int[,,] ScoreRecord = new int[4, 3, 2];
    public string isNeedUpdate = string.Empty;
    public string latestVer = string.Empty;

    void Awake()
    {
        // A later copy destroys itself, so the first manager keeps its loaded state.
        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        // A saved choice wins; otherwise any device language other than Japanese switches to
        // English.
        if (PlayerPrefs.HasKey("SndLanguage"))
        {
            Instance.sndLanguage = PlayerPrefs.GetString("SndLanguage");
        }
        else if (Instance.IsDeviceLanguage() != "Japanese")
        {
            sndLanguage = "English";
        }
        // The saved table replaces the empty 4x3x2 array only when its key exists.
        if (ES3.KeyExists("ScoreRecord"))
        {
            ScoreRecord = ES3.Load<int[,,]>("ScoreRecord");
        }
    }

    public GameObject getRoot(GameObject self)
    {
        Transform t = self.transform;
        // Climbs to the transform with no parent; an object with no parent returns itself.
        while (true)
        {
            var parent = t.parent;
            if (parent == null)
                break;
            t = parent;
        }
        return t.gameObject;
    }
    public string IsDeviceLanguage()
    {
        // The debug setting forces "English"; otherwise the result is a SystemLanguage name such
        // as "Japanese".
        if (PlayerPrefs.GetInt("Settings_Debug_Language") == 1)
        {
            return "English";
        }
        else
        {
            return Application.systemLanguage.ToString();
        }
    }
}
