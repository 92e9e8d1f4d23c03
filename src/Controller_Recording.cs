/*
 * Records up to three seconds of microphone audio through RARE into a .wav named by filename, and
 * plays the saved clip back. It keeps Controller_Popup_Record's buttons and the matching voice
 * list node in step. MicStartStop toggles recording, and Update drains the bar over maxRecSec and
 * stops the recording itself at the limit. Init loads an existing file into currentAsrc;
 * PlayStopRecording plays it, and WaitPlaying restores the play button when it ends. Finished
 * recordings come back through ClipLoaded, which fills myClips and recordDropdown together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Networking;
using SA.Analytics.Google;

public class Controller_Recording : MonoBehaviour
{
    protected static Controller_Recording instance;
    public static Controller_Recording Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Recording)FindObjectOfType(typeof(Controller_Recording));

                if (instance == null)
                {
                    Debug.LogError("Controller_Recording Instance Error");
                }
            }

            return instance;
        }
    }
    /// <summary>
    /// Holds loaded clips in dropdown order, offset by one: option i matches myClips[i - 1], so
    /// option 0 has no clip.
    /// </summary>
    private List<AudioClip> myClips = new List<AudioClip>();
    /// <summary>
    /// Recording limit in seconds, used both for the timer in Update and for the length passed to
    /// RARE.
    /// </summary>
    private float maxRecSec = 3f;
    public Image image_BtnRecord;
    public Sprite pRec_Record;
    public Sprite pRec_Stop;

    public AudioSource currentAsrc;

    [HideInInspector]
    public string filename = string.Empty; //Record用のパス

    private bool isRecording;

    /// <summary>
    /// Number of samples averaged per waveform point; StartWaveFormGeneration recomputes it for
    /// each clip.
    /// </summary>
    private int resolution = 60;

    public Dropdown recordDropdown;

    private int micRecordNum;
    private int audioListenerRecordNum;
    private int exportClipRecordNum;
    /// <summary>
    /// Counts recordings finished through MicStartStop; ClipLoaded uses it as the dropdown index to
    /// select.
    /// </summary>
    private int recordNum;
    private bool isplaying;
    private float tracklength;

    //WaveForm Texture Gen.
    private float[] waveForm;
    private Color[] blankColorArr;
    private float[] samples;
    private Texture2D texture;

    //Slider
    private Slider playbackSli;
    private Slider rightcropSli;
    private Slider leftcropSli;

    //Time.
    private float MicTime = 0;
    private Coroutine PlayCrt;

    //テストボイス
    public AudioSource referenceAsrc;

    void Update()
    {
        //**mic記録中
        if (isRecording)
        {
            // The bar falls linearly from 100: at 1.5 s of a 3 s limit it reads 50.
            MicTime += Time.deltaTime;
            var sec = MicTime % 60;
            HealthBarSheartsSlider.Instance.currentHp = 100f - (sec / maxRecSec) * 100;

            // Past the limit, and once the how-to is still (MicStartStop ignores it while moving),
            // MicStartStop stops and saves, then the bar and timer are reset.
            if (MicTime > maxRecSec && !Controller_Howto.Instance.isMoving)
            {
                //録音停止！
                MicStartStop();

                isRecording = false;
                HealthBarSheartsSlider.Instance.currentHp = 100f;
                MicTime = 0;
            }
        }
        else
        {
            MicTime = 0;
        }
    }
    //**こちらは、popuprecordの時に
    public void Init(string FileName)
    {
        filename = FileName;
        // The clip loads asynchronously, so currentAsrc.clip is not set until the request
        // finishes.
        StartCoroutine(LoadClip(filename));
    }

    IEnumerator LoadClip(string fileName)
    {
        

        using (UnityEngine.Networking.UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip("file://" + Application.persistentDataPath + "/" + fileName + ".wav", AudioType.WAV))

        {

            yield return www.Send();

            if (www.isNetworkError)
            {
                Debug.Log(www.error);
            }
            else
            {
                currentAsrc.clip = DownloadHandlerAudioClip.GetContent(www);
            } 
        }
    }

    //mic使う用！
    public void MicInit()
    {
        AudioSource aud_ = GetComponent<AudioSource>();
        int minFreq, maxFreq;
        Microphone.GetDeviceCaps("", out minFreq, out maxFreq);
        // Records from the default device, without looping, into a one-second buffer at 44100 Hz
        // on this object's AudioSource.
        aud_.clip = Microphone.Start("", false, 1, 44100 );
    }
    

    public void MicStartStop()
    {

        // Ignored while the how-to is moving, which also holds back the automatic stop in Update.
        if (Controller_Howto.Instance.isMoving) { return; }
        if (isRecording)
        {
            // ClipLoaded is passed as the callback that adds the new clip to myClips and the
            // dropdown.
            RARE.Instance.StopMicRecording(
                filename,
                ClipLoaded,
                null
            );

            recordNum++;
            isRecording = false;
            Controller_Popup_Record.Instance.Change_Btn_Record(true);
            HealthBarSheartsSlider.Instance.currentHp = 100f;

            if (File.Exists(Application.persistentDataPath + "/" + filename + ".wav"))
            {
                Controller_Popup_Record.Instance.Change_Btn_Play(1);
                // Drops the first 12 characters of filename and uses the rest to find the object
                // named "VoiceNode_" plus that suffix, whose play button is then enabled.
                string cutStr = filename.Substring(12);
                GameObject.Find("VoiceNode_" + cutStr).GetComponent<Controller_VoiceNode>().Change_UserVoice_BtnPlay(1);
            }
        }
        else
        {
            Manager.Client.SendEventHit("DoRecording", "button", "PopupRecord", 1, false);
            //録音開始したら、再生は止める
            if (currentAsrc.isPlaying)
            {
                Stop_PlayingAndRecording();
            }
            isRecording = true;
            //**収録中に**
            RARE.Instance.StartMicRecording(int.Parse(maxRecSec.ToString()));
            Controller_Popup_Record.Instance.Change_Btn_Record(false);
            // Play is greyed out while the recording runs.
            Controller_Popup_Record.Instance.Change_Btn_Play(3);
        }
    }


    //録音再生ボタン
    public void PlayStopRecording()
    {
        if (Controller_Howto.Instance.isMoving) { return; }

        // Playback is refused with sound effect 5 when there is no saved file or a recording is in
        // progress.
        if ((!File.Exists(Application.persistentDataPath + "/" + filename + ".wav")) || isRecording)
        {
            //効果音
            Manager_Sounds.Instance.PlaySE(5);
            return;
        }

        //再生途中だったら
        if (currentAsrc.isPlaying)
        {
            currentAsrc.Stop();
            isplaying = false;
            //止める
            StopCoroutine(PlayCrt);
            Controller_Popup_Record.Instance.Change_Btn_Play(1);
        }
        else
        {
            //再生中時間をチェック
            currentAsrc.Play();
            isplaying = true;
            Controller_Popup_Record.Instance.Change_Btn_Play(2);
            // WaitPlaying waits for the clip's length and then shows the play button again.
            PlayCrt = StartCoroutine(WaitPlaying(currentAsrc.clip.length));
        }
    }

    IEnumerator WaitPlaying(float TIME)
    {
        yield return new WaitForSeconds(TIME);
        isplaying = false;
        Controller_Popup_Record.Instance.Change_Btn_Play(1);
        StopCoroutine(PlayCrt);
    }
    

    /// <summary>
    /// Swaps in and starts any clip directly, without changing the popup buttons or starting
    /// WaitPlaying.
    /// </summary>
    public void PlayAudioClip(AudioClip myClip, string filename)
    {
        if (currentAsrc.isPlaying)
        {
            currentAsrc.Stop();
            isplaying = false;
        }

        currentAsrc.clip = myClip;
        currentAsrc.Play();
        isplaying = true;
    }

    /// <summary>
    /// Stops whatever is active. Unlike MicStartStop, it passes no callback, so the clip is not
    /// added to the dropdown and recordNum is unchanged.
    /// </summary>
    public void Stop_PlayingAndRecording()
    {
        if (currentAsrc.isPlaying)
        {
            currentAsrc.Stop();
            isplaying = false;
            //止める
            StopCoroutine(PlayCrt);
            Controller_Popup_Record.Instance.Change_Btn_Play(1);
        }
        if (isRecording)
        {
            RARE.Instance.StopMicRecording(filename, null, null);

            isRecording = false;
            Controller_Popup_Record.Instance.Change_Btn_Record(true);
            HealthBarSheartsSlider.Instance.currentHp = 100f;

            if (File.Exists(Application.persistentDataPath + "/" + filename + ".wav"))
            {
                Controller_Popup_Record.Instance.Change_Btn_Play(1);
                string cutStr = filename.Substring(12);
                Debug.Log("num:" + cutStr);
                GameObject.Find("VoiceNode_" + cutStr).GetComponent<Controller_VoiceNode>().Change_UserVoice_BtnPlay(1);
            }
        }
    }

    //MicのRecording停止の時も、Dropdownが反応する
    public void DropdownChanged(int val)
    {
        currentAsrc.Stop();
        // Rewinds to the start. Value 0 only stops and rewinds, since it has no clip.
        currentAsrc.timeSamples = 0;

        if (val > 0)
        {
            tracklength = myClips[val - 1].length;

            currentAsrc.clip = myClips[val - 1];
            StartWaveFormGeneration(myClips[val - 1]);
        }
    }


    //Load

    public void ClipLoaded(AudioClip myClip, string clipName = null)
    {
        if (clipName != null)
        {
            myClip.name = clipName;
        }
        else
        {
            myClip.name = "untitled";
        }

        // overwrite Clip
        for (int i = 1; i < recordDropdown.options.Count; i++)
        {
            if (recordDropdown.options[i].text.Equals(myClip.name))
            {
                myClips.RemoveAt(i - 1);
                recordDropdown.options.RemoveAt(i);
                i = recordDropdown.options.Count;
            }
        }

        myClips.Add(myClip);
        recordDropdown.options.Add(new Dropdown.OptionData()
        {
            text = myClip.name,
        }
        );

        // Assigning the value the dropdown already has raises no change, so DropdownChanged is
        // called directly in that case.
        if (recordDropdown.value == recordNum)
        {
            DropdownChanged(recordNum);
        }
        else
        {
            recordDropdown.value = recordNum;
        }
    }


    //録音再生ボリューム
    public void OutputVolumeChange(float input)
    {
        RARE.Instance.OutputVolume(input);
        // Saved under the key that Controller_Popup_Record.Start reads to restore the slider.
        PlayerPrefs.SetFloat("Popup_Record_Volume", input);
        PlayerPrefs.Save();
    }
    





    //ここから波形ゲットのコード

    public void StartWaveFormGeneration(AudioClip myClip = null)
    {
        if (myClip == null)
        {
            return;
        }

        resolution = 60;
        AudioSource aud_ = GetComponent<AudioSource>();
        aud_.clip = myClip;

        // Turns 60 into samples per point. At 44100 Hz that is 735, so a 3 s mono clip of 132300
        // samples gives 180 points.
        resolution = aud_.clip.frequency / resolution;
        samples = new float[aud_.clip.samples * aud_.clip.channels];

        aud_.clip.GetData(samples, 0);
        // Long clips are capped at 10000 points by widening each point to the sample count divided
        // by 10000.
        if ((aud_.clip.samples * aud_.clip.channels) / resolution < 10000)
        {
            waveForm = new float[(aud_.clip.samples * aud_.clip.channels) / resolution];
        }
        else
        {
            waveForm = new float[10000];
            resolution = (aud_.clip.samples * aud_.clip.channels) / 10000;
        }
        for (int x = 0; x < waveForm.Length; x++)
        {
            waveForm[x] = 0;

            for (int i = 0; i < resolution; i++)
            {

                // Each point is the mean absolute amplitude of its resolution samples, with
                // interleaved channels included.
                waveForm[x] += Mathf.Abs(samples[(x * resolution) + i]);
            }
            waveForm[x] /= resolution;
        }
    }
}
