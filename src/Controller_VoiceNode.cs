using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One phrase of Controller_UserVoiceList. Its sign shows whether the child has recorded it; a tap
/// opens the record popup for it.
/// </summary>
public class Controller_VoiceNode : MonoBehaviour
{
    public Sprite pPlay_Play;
    public Sprite pPlay_NotExist;

    private Image image_BtnPlay;

    private int num;
    private string filename = string.Empty; //拡張子なし

    /// <summary>
    /// Called by Controller_UserVoiceList on a new node. NUM indexes voiceText.
    /// </summary>
    public void Init(int NUM, string TEXT)
    {
        num = NUM;
        filename = Controller_UserVoiceList.FILE_PREFIX + NUM;

        transform.Find("Txt_Voice").GetComponent<TextMeshProUGUI>().text = TEXT;
        image_BtnPlay = transform.Find("Btn_Play").GetComponent<Image>();

        if (File.Exists(Application.persistentDataPath + "/" + filename + ".wav"))
        {
            Change_UserVoice_BtnPlay(1);
        }
        else
        {
            Change_UserVoice_BtnPlay(0);
        }
    }

    /// <summary>
    /// 0: no file, 1: recorded (as Controller_Popup_Record.Change_Btn_Play).
    /// </summary>
    public void Change_UserVoice_BtnPlay(int STATUS)
    {
        switch (STATUS)
        {
            case 0: //ファイルなし
                image_BtnPlay.sprite = pPlay_NotExist;
                break;
            case 1: //再生ボタン
                image_BtnPlay.sprite = pPlay_Play;
                break;
        }
    }

    public void OnMouseDown()
    {
        // Taps are ignored while the how-to is moving.
        if (Controller_Howto.Instance.isMoving) { return; }
        Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);
        Controller_UserVoiceList.Instance.Popup_Record.SetActive(true);
        // Controller_Recording.Init (which sets its filename) runs only for a file already on disk.
        Controller_Recording.Instance.filename = filename;
        Controller_Popup_Record.Instance.Init(num, filename);
    }
}
