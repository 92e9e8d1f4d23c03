/*
 * Plays every sound through four AudioSources that one object added to itself, so music, effects,
 * the crab's voice and the spoken time can overlap and each can be stopped on its own. Start reads
 * the saved settings, including the speaking interval for Manager_Game. To speak a time, the code
 * builds a list of timeVoice indexes from a clock's hour and minute, and the SayParts coroutine
 * plays them one after another, taking recorded WAV files in place of the Japanese clips when that
 * setting is on. isSaying and sayCrt track the speech in progress, and stopSaying clears both.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// BGM, sound effects, the crab's voices and the spoken time. Lives on across scene loads.
/// </summary>
public class Manager_Sounds : MonoBehaviour
{
    #region Singleton
    protected static Manager_Sounds instance;
    public static Manager_Sounds Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Manager_Sounds)FindObjectOfType(typeof(Manager_Sounds));
                if (instance == null)
                {
                    Debug.LogError("Manager_Sounds Instance Error");
                }
            }
            return instance;
        }
    }
    #endregion

    /// <summary>
    /// Values index se[] (PlaySE(int) uses the same numbers).
    /// </summary>
    public enum SE
    {
        UI = 2,
        UI_2 = 4
    }

    [System.Serializable]
    public class Volume
    {
        public float BGM = 1.0f;
    }
    public Volume volume = new Volume();

    /// <summary>
    /// These flags use 1 for on and 0 for off, and Start sets them from PlayerPrefs.
    /// </summary>
    public int isBGM = 1;
    public int isNeedStartMsg = 1; //「いまは」を話すか
    public int isNeedCloseMsg = 1; //「だよ」を話すか
    public int isUsrVoiceActive = 0; //録音した声を使うか

    /// <summary>
    /// This is true from say until SayParts finishes or stopSaying runs.
    /// </summary>
    public bool isSaying; //時刻を話している間true

    public AudioClip bgm;
    public AudioClip[] se;          //効果音 (SE_ID.CLOCK_TIC = 0, SE.UI = 2, SE.UI_2 = 4)
    public AudioClip[] voice;       //カニの声
    public AudioClip[] voice_Eng;
    /// <summary>
    /// Time parts, same order as Controller_UserVoiceList.voiceText: 0 start message, 1 am, 2 pm,
    /// 2 + hour (1..12), 15 + minute (0..59), 75 close message. English has no close message.
    /// </summary>
    public AudioClip[] timeVoice;
    public AudioClip[] timeVoice_Eng;

    const int N_START = 0;
    const int N_AM = 1;
    const int N_PM = 2;
    /// <summary>
    /// Sharing 2 with N_PM is fine because hours start at 1, so hour clips use indexes 3..14 and
    /// minutes use 15..74.
    /// </summary>
    const int N_HOUR = 2;
    const int N_MIN = 15;
    const int N_CLOSE = 75;

    AudioSource bgmSource;
    AudioSource seSource;
    AudioSource voiceSource;
    AudioSource timeSource;
    Coroutine sayCrt;

    void Awake()
    {
        // A second copy made when a scene reloads destroys itself.
        if (instance != null && instance != this)
        {
            // Returning here keeps the duplicate from adding audio sources or replacing instance.
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);

        // Each kind of sound gets its own source, so stopping one does not cut off the others.
        bgmSource = gameObject.AddComponent<AudioSource>();
        seSource = gameObject.AddComponent<AudioSource>();
        voiceSource = gameObject.AddComponent<AudioSource>();
        timeSource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        // Same keys and defaults as the settings switches, whose Start runs only once the how-to opens.
        isBGM = 1;
        // A missing key counts as on, and any stored value other than 1 counts as off.
        if (PlayerPrefs.HasKey("isBGM") && PlayerPrefs.GetInt("isBGM") != 1)
        {
            isBGM = 0;
        }
        // Turning BGM off sets its volume to 0, and the loop keeps playing.
        volume.BGM = isBGM;
        isNeedStartMsg = 1;
        if (PlayerPrefs.HasKey("Settings_SpeakNow") && PlayerPrefs.GetInt("Settings_SpeakNow") != 1)
        {
            isNeedStartMsg = 0;
        }
        isNeedCloseMsg = 1;
        if (PlayerPrefs.HasKey("Settings_SpeakClose") && PlayerPrefs.GetInt("Settings_SpeakClose") != 1)
        {
            isNeedCloseMsg = 0;
        }
        isUsrVoiceActive = PlayerPrefs.GetInt("isUsrVoiceActive") == 1 ? 1 : 0;
        // Same mapping as Btn_Settings_Speak_Interval.OnMouseDown: 0 is 30, 1 is 60, 2 is 120, 3 is 300.
        int[] intervalSec = { 30, 60, 120, 300 };
        int intervalNum = PlayerPrefs.GetInt("Settings_SpeakIntervalNum");
        // A missing key reads as 0 and an out-of-range value falls back, so both give 30 seconds.
        Manager_Game.Instance.RepeatIntervalSec = intervalNum >= 0 && intervalNum < intervalSec.Length ? intervalSec[intervalNum] : 30;

        bgmSource.clip = bgm;
        bgmSource.loop = true;
        bgmSource.volume = volume.BGM;
        if (bgm != null)
        {
            bgmSource.Play();
        }
    }

    void Update()
    {
        //BGMの音量を設定に合わせる
        if (bgmSource.volume != volume.BGM)
        {
            bgmSource.volume = volume.BGM;
        }
    }

    public void PlaySE(int NUM)
    {
        // NUM must be a valid se[] index; SE_ID.CLOCK_TIC uses 0 and SE uses 2 and 4.
        seSource.clip = se[NUM];
        seSource.Play();
    }

    public void PlaySE(SE NUM)
    {
        PlaySE((int)NUM);
    }

    public void PlayVoice(int NUM)
    {
        voiceSource.clip = voice[NUM];
        voiceSource.Play();
    }

    public void PlayVoice_Eng(int NUM)
    {
        voiceSource.clip = voice_Eng[NUM];
        voiceSource.Play();
    }

    public void StopVoice()
    {
        voiceSource.Stop();
    }

    /// <summary>
    /// Stops the spoken time and the crab's voice.
    /// </summary>
    public void stopVoice()
    {
        // The lowercase version stops both the spoken time and the crab's voice; StopVoice stops
        // only the crab's voice.
        stopSaying();
        StopVoice();
    }

    /// <summary>
    /// "start": Controller_Clock's time with the start message, "hour": without it, "stop": stops.
    /// </summary>
    public void sayTime(string STATUS)
    {
        if (STATUS == "stop")
        {
            stopSaying();
            return;
        }
        int h = Controller_Clock.Instance.now_h;
        int m = Controller_Clock.Instance.now_m;
        List<int> parts = new List<int>();
        if (STATUS == "start" && isNeedStartMsg == 1)
        {
            parts.Add(N_START);
        }
        // For 14:05 with both messages on, the Japanese parts are [0, 2, 4, 20, 75]: start
        // message, pm, hour 2, minute 5, close message.
        parts.Add(isPM(h) ? N_PM : N_AM);
        parts.Add(N_HOUR + hour12(h));
        parts.Add(N_MIN + m);
        if (isNeedCloseMsg == 1)
        {
            parts.Add(N_CLOSE);
        }
        // isKani is true, so the crab goes back to Idle when the speech ends.
        say(parts, true, true);
    }

    public void sayTime_Eng(string STATUS)
    {
        if (STATUS == "stop")
        {
            stopSaying();
            return;
        }
        int h = Controller_Clock.Instance.now_h;
        int m = Controller_Clock.Instance.now_m;
        List<int> parts = new List<int>();
        if (STATUS == "start" && isNeedStartMsg == 1)
        {
            parts.Add(N_START);
        }
        // English order is hour, minute, then am or pm, with no close message: 14:05 gives [0, 4,
        // 20, 2].
        parts.Add(N_HOUR + hour12(h));
        parts.Add(N_MIN + m);
        parts.Add(isPM(h) ? N_PM : N_AM);
        say(parts, false, true);
    }

    /// <summary>
    /// "hour": speaks Controller_Question_Clock's qHour and qMin, "stop": stops.
    /// </summary>
    public void sayTimeQuestion(string STATUS)
    {
        sayQuestion(STATUS, true);
    }

    public void sayTimeQuestion_Eng(string STATUS)
    {
        sayQuestion(STATUS, false);
    }

    void sayQuestion(string STATUS, bool isJapanese)
    {
        if (STATUS == "stop")
        {
            stopSaying();
            return;
        }
        List<int> parts = new List<int>();
        // Questions speak only the hour and minute, with no am/pm and no messages, and pass false
        // so the crab's animation is left alone.
        parts.Add(N_HOUR + hour12(Controller_Question_Clock.Instance.qHour));
        parts.Add(N_MIN + Controller_Question_Clock.Instance.qMin);
        say(parts, isJapanese, false);
    }

    // Same rule as Controller_Kani.showTime: 12..23 is pm, 0 and 24 are 12 am.
    bool isPM(int HOUR)
    {
        return (12 <= HOUR) && (HOUR < 24);
    }

    int hour12(int HOUR)
    {
        // 0, 12 and 24 all become 12; 13 becomes 1.
        int h = HOUR % 12;
        if (h == 0)
        {
            h = 12;
        }
        return h;
    }

    void say(List<int> PARTS, bool isJapanese, bool isKani)
    {
        // Any speech in progress is cut off first, so two coroutines never share timeSource.
        stopSaying();
        isSaying = true;
        sayCrt = StartCoroutine(SayParts(PARTS, isJapanese, isKani));
    }

    void stopSaying()
    {
        if (sayCrt != null)
        {
            StopCoroutine(sayCrt);
            sayCrt = null;
        }
        timeSource.Stop();
        isSaying = false;
    }

    /// <summary>
    /// Plays the parts one after another; a Japanese part the child recorded plays from its file.
    /// </summary>
    IEnumerator SayParts(List<int> PARTS, bool isJapanese, bool isKani)
    {
        foreach (int n in PARTS)
        {
            // The built-in clip is the default, and a recording can replace it below.
            AudioClip clip = isJapanese ? timeVoice[n] : timeVoice_Eng[n];
            // A recording is stored under its timeVoice index, so each file stands in for exactly
            // one part.
            string path = Application.persistentDataPath + "/" + Controller_UserVoiceList.FILE_PREFIX + n + ".wav";
            if (isJapanese && isUsrVoiceActive == 1 && File.Exists(path))
            {
                using (UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip("file://" + path, AudioType.WAV))
                {
                    yield return www.Send();

                    // If reading the file fails, the error is logged and the built-in clip plays
                    // instead.
                    if (www.isNetworkError)
                    {
                        Debug.Log(www.error);
                    }
                    else
                    {
                        clip = DownloadHandlerAudioClip.GetContent(www);
                    }
                }
            }
            timeSource.clip = clip;
            timeSource.Play();
            // Waits the clip's length before the next part, so the parts play one after another
            // without overlapping.
            yield return new WaitForSeconds(clip.length);
        }
        // Clearing sayCrt here keeps a later stopSaying from stopping a coroutine that has already
        // finished.
        timeSource.Stop();
        isSaying = false;
        sayCrt = null;
        //話し終わったらカニを戻す
        if (isKani)
        {
            Controller_Kani.Instance.setAnim("Idle");
        }
    }
}
