/*
 * Drives the recording popup's labels and button sprites. Init fills the texts for the device
 * language, loads an existing saved clip through Controller_Recording and shows the phrase at the
 * given index of Controller_UserVoiceList. Controller_Recording then calls Change_Btn_Record and
 * Change_Btn_Play as recording and playback start and stop. Start restores the playback volume
 * slider from the PlayerPrefs key that Controller_Recording.OutputVolumeChange writes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using TMPro;

public class Controller_Popup_Record : MonoBehaviour
{
    protected static Controller_Popup_Record instance;
    /// <summary>
    /// Finds the scene's instance on first use and caches it; if none exists it logs an error and
    /// returns null.
    /// </summary>
    public static Controller_Popup_Record Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Popup_Record)FindObjectOfType(typeof(Controller_Popup_Record));

                if (instance == null)
                {
                    Debug.LogError("Controller_Popup_Record Instance Error");
                }
            }

            return instance;
        }
    }

    public Image image_BtnRecord;
    public Sprite pRec_Record;
    public Sprite pRec_Stop;
    public Image image_BtnPlay;
    public Sprite pPlay_Play;
    public Sprite pPlay_Stop;
    public Sprite pPlay_NotExist;
    public Sprite pPlay_Gray;

    public TextMeshProUGUI Txt_Target;
    public TextMeshProUGUI Txt_Seconds;
    public TextMeshProUGUI Txt_RecordVol;
    public TextMeshProUGUI Txt_BtnPlayRecorded;
    public TextMeshProUGUI Txt_BtnRecord;

    void Awake()
    {
        if ((Screen.currentResolution.height <= 960) && (Screen.currentResolution.width <= 640))
        {
        }
        
        // Starts in the idle state, showing the record sprite rather than the stop sprite.
        image_BtnRecord.sprite = pRec_Record;
        
    }

    public GameObject RecordVolume;
    // Start is called before the first frame update
    void Start()
    {
        // On the first run no value is stored, so 0.6 is saved as the default and the slider keeps
        // its own starting value.
        if (PlayerPrefs.HasKey("Popup_Record_Volume"))
        {
            RecordVolume.GetComponent<Slider>().value = PlayerPrefs.GetFloat("Popup_Record_Volume");
        }
        else
        {
            PlayerPrefs.SetFloat("Popup_Record_Volume", 0.6f);
            PlayerPrefs.Save();
        }
    }

    public void Init(int NUM, string FILENAME)
    {
        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            Txt_Seconds.text = "ろくおん\nのこりじかん";
            Txt_RecordVol.text = "ろくおん\nおんりょう";
            Txt_BtnPlayRecorded.text = "さいせい";
            Txt_BtnRecord.text = "ろくおん";
        }
        else
        {
            Txt_Seconds.text = "remaining\ntime (3sec)";
            Txt_RecordVol.text = "Record\nvolume";
            Txt_BtnPlayRecorded.text = "Play";
            Txt_BtnRecord.text = "Record";
        }

        // The file is looked up as FILENAME plus ".wav" in persistentDataPath, the same path
        // Controller_Recording checks and loads from.
        if (File.Exists(Application.persistentDataPath + "/" + FILENAME + ".wav"))
        {
            Controller_Recording.Instance.Init(FILENAME);
            image_BtnPlay.sprite = pPlay_Play;
        }
        else
        {
            image_BtnPlay.sprite = pPlay_NotExist;
        }
        setTxt_Target(Controller_UserVoiceList.Instance.voiceText[NUM]);
        // Refills the bar that Controller_Recording.Update drains while recording.
        HealthBarSheartsSlider.Instance.currentHp = 100f;
    }

    public void setTxt_Target(string TEXT)
    {
        Txt_Target.text = TEXT;
    }

    public void Change_Btn_Record(bool STATUS)
    {
        // True means idle and shows the record sprite; false means recording and shows the stop
        // sprite.
        if (STATUS)
        {
            image_BtnRecord.sprite = pRec_Record;
        }
        else
        {
            image_BtnRecord.sprite = pRec_Stop;
        }
    }

    public void Change_Btn_Play(int STATUS)
    {
        // Values outside 0 to 3 leave the sprite unchanged.
        switch (STATUS)
        {
            case 0: //ファイルなし
                image_BtnPlay.sprite = pPlay_NotExist;
                break;
            case 1: //再生ボタン
                image_BtnPlay.sprite = pPlay_Play;
                break;
            case 2: //停止ボタン
                image_BtnPlay.sprite = pPlay_Stop;
                break;
            case 3: //グレーボタン
                image_BtnPlay.sprite = pPlay_Gray;
                break;
        }
    }
}
