/*
 * Controls the clock screen: it nudges the clock down on small screens, shows one of three
 * first-run hints, and switches the clock plate between full size and a shrunken corner view using
 * DOTween. Start records the initial world positions of the plate and the lock button, and
 * changeScale(true) later tweens back to them. The hint counter is saved in PlayerPrefs under
 * "hintNum" and moves forward each time a hint is shown.
 */
using UnityEngine;

using UnityEngine.UI;
using TMPro;
using DG.Tweening;


public class UI_Clock : MonoBehaviour
{
    /// <summary>
    /// Cached by the Instance getter on first access.
    /// </summary>
    protected static UI_Clock instance;
    public GameObject Clock;
    public GameObject ClockPlate;
    public GameObject Btn_Howto;
    public GameObject Btn_ClockScale;
    public GameObject Btn_FreeLock;
    public GameObject GrayBack;

    /// <summary>
    /// Scale factors for the collapsed view; duration is the tween time in seconds.
    /// </summary>
    private float minSize_Plate = 0.4f;
    private float minSize_FreeLock = 0.5f;
    private float duration = 0.3f;
    /// <summary>
    /// World positions captured in Start, so changeScale(true) must not run before Start.
    /// </summary>
    private Vector2 initPos_ClockPlate;
    private Vector2 initPos_FreeLock;

    private int hintNum;

    // シングルトンの登録
    public static UI_Clock Instance
    {
        get
        {
            if(instance == null)
            {
                //インスタンスが空ならFind
                instance = (UI_Clock)FindObjectOfType(typeof(UI_Clock));
                // If no UI_Clock exists in the scene, the getter logs an error and returns null.
                if(instance == null)
                {
                    Debug.LogError("UI_Clock Instance Error");
                }
            }
            return instance;
        }
    }

    void Awake()
    {
    }

    void Start()
    {

        // Only screens at most 640 wide and 960 high get the shift: a relative, zero-duration move
        // of 100 units down.
        if (Screen.currentResolution.height <= 960) {
            if (Screen.currentResolution.width <= 640) {
                this.Clock.transform.DOLocalMoveY (-100, 0f).SetRelative ();
            }
        }
        // changeScale adds the same 100-unit small-screen offset on top of these stored values.
        initPos_ClockPlate = new Vector2 (ClockPlate.transform.position.x, ClockPlate.transform.position.y);
        initPos_FreeLock = new Vector2 (Btn_FreeLock.transform.position.x, Btn_FreeLock.transform.position.y);
        GrayBack.SetActive (false);
        // Setting the flag first means the hint logic runs only while isHintOut is still false.
        if (!Manager_Game.Instance.isHintOut) {
            Manager_Game.Instance.isHintOut = true;
            // Stored value 0 or a missing key becomes 1; values 1 to 3 show that hint; 4 or more
            // shows nothing. Example: a stored 2 shows hint 2, and ShowHint saves 3.
            if (PlayerPrefs.HasKey ("hintNum")) {
                hintNum = PlayerPrefs.GetInt ("hintNum");
                if (hintNum == 0) {
                    hintNum = 1;
                    PlayerPrefs.SetInt ("hintNum", hintNum);
                    PlayerPrefs.Save ();
                    ShowHint ();
                } else {
                    if (0 < hintNum && hintNum < 4) {
                        ShowHint ();
                    }
                }
            } else {
                hintNum = 1;
                PlayerPrefs.SetInt ("hintNum", hintNum);
                PlayerPrefs.Save ();
                ShowHint ();
            }
        }

    }

    /// <summary>
    /// Picks the text from hintNum and the device language, hands it to Controller_Kani, then saves
    /// hintNum+1. After hint 3 the stored 4 stops further hints. Any other value leaves the text
    /// empty.
    /// </summary>
    void ShowHint(){
        Debug.Log ("hintNum:"+ hintNum);
        // The gray backdrop stays visible until CloseHint hides it.
        GrayBack.SetActive (true);
        string text = string.Empty;
        switch (hintNum) {
        case 1:

                if (Manager_Game.Instance.IsDeviceLanguage () == "Japanese") {
                    text = "ボクを ながくおすと\nメニューが でるよ\n(タップで けす)";
                } else {
                    text = "Tap Mr.Megani\nfor a second\nto show menu.";
                }
            break;
        case 2:
                if (Manager_Game.Instance.IsDeviceLanguage () == "Japanese") {
                    text = "せっていに ろくおん\nするところが あるよ\n(タップで けす)";
                } else {
                    text = "You can record\nyour voices\nin 'settings'.";
                }
            break;
        case 3:
                if (Manager_Game.Instance.IsDeviceLanguage () == "Japanese") {
                    text = "とけいのもんだい は\nメニューに あるよ\n(タップで けす)";
                } else {
                    text = "You can try\n'Questions of time'\nin the menu.";
                }
            break;
        default:
            break;
        }

        Controller_Kani.Instance.showHint (text);
        PlayerPrefs.SetInt ("hintNum", hintNum + 1);
        PlayerPrefs.Save ();
    }

    public void CloseHint(){
        GrayBack.SetActive (false);
    }


    public void changeScale(bool STATUS){
        // true restores full size. The lock button jumps instantly (duration 0) while the plate
        // animates over duration.
        if (STATUS) {
            ClockPlate.transform.DOScale (new Vector2(1,1), duration);
            float y;
            if ((Screen.currentResolution.height <= 960) && (Screen.currentResolution.width <= 640)) {
                y = initPos_ClockPlate.y-100;
            } else {
                y = initPos_ClockPlate.y;
            }
            ClockPlate.transform.DOMove (new Vector2(initPos_ClockPlate.x, y), duration, false);

            Btn_FreeLock.transform.DOScale(new Vector2(1,1), 0);
            if ((Screen.currentResolution.height <= 960) && (Screen.currentResolution.width <= 640)) {
                y = initPos_FreeLock.y - 100;
            } else {
                y = initPos_FreeLock.y;
            }
            Btn_FreeLock.transform.DOMove (new Vector2(initPos_FreeLock.x, y), 0, false);
            this.Btn_Howto.SetActive (true);
            this.Btn_ClockScale.SetActive (true);
        } else {
            // The buttons are hidden before the plate shrinks to fixed local corner coordinates.
            this.Btn_Howto.SetActive (false);
            this.Btn_ClockScale.SetActive (false);
            ClockPlate.transform.DOLocalMove (new Vector2(-228,-320), duration, false);
            ClockPlate.transform.DOScale (new Vector2(minSize_Plate,minSize_Plate), duration);

            Btn_FreeLock.transform.DOLocalMove (new Vector2(-118,-212), 0, false);
            Btn_FreeLock.transform.DOScale (new Vector2(minSize_FreeLock,minSize_FreeLock), 0);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


}
