/*
 * Plays the answer feedback animation. Show sets the face sprite and message for "Great" or "Sad"
 * in the device language, then grows and fades the face, frame and text in and out. When the
 * animation ends, Close resets them and deactivates this object. Awake finds the image and text
 * references by scene path, so the objects under "Response" must exist by then. Start and Show
 * both pick the Japanese or the English text object, and only the picked one is animated.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins;
using TMPro;

public class Controller_Response_Review : MonoBehaviour
{
    protected static Controller_Response_Review instance;
    public static Controller_Response_Review Instance
    {
        get
        {
            if(instance == null)
            {
                instance = (Controller_Response_Review)FindObjectOfType(typeof(Controller_Response_Review));

                if(instance == null)
                {
                    Debug.LogError("Controller_Response_Review Instance Error");
                }
            }

            return instance;
        }
    }

    private Image Response_Image;
    private Image textFrame;
    public Sprite Great;
    public Sprite Sad;

    private TextMeshProUGUI Response_text;
    private TextMeshProUGUI Response_text_e;
    
    private TextMeshProUGUI rText;

    void Awake()
    {
        // Looked up by hierarchy path rather than assigned in the Inspector.
        Response_Image = GameObject.Find("Response/face").GetComponent<Image>();
        textFrame = GameObject.Find("Response/textFrame").GetComponent<Image>();
        Response_text = GameObject.Find("Response/text").GetComponent<TextMeshProUGUI>();
        Response_text_e = GameObject.Find("Response/text_e").GetComponent<TextMeshProUGUI>();
    }

    private void Start()
    {
        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            Response_text.enabled = true;
            Response_text_e.enabled = false;
        }
        else
        {
            Response_text.enabled = false;
            Response_text_e.enabled = true;
        }
    }

    public void Show(string STATUS)
    {
        // Any other status keeps the previous sprite and text and animates the Japanese text
        // object.
        switch (STATUS)
        {
            case "Great":
                Response_Image.sprite = Great;
                if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
                {
                    Response_text.enabled = true;
                    Response_text_e.enabled = false;
                    Response_text.text = "  やったね！";
                    rText = Response_text;
                }
                else
                {
                    Response_text.enabled = false;
                    Response_text_e.enabled = true;
                    Response_text_e.text = " Great";
                    rText = Response_text_e;
                }
                break;
            case "Sad":
                Response_Image.sprite = Sad;
                if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
                {
                    Response_text.enabled = true;
                    Response_text_e.enabled = false;
                    Response_text.text = "がんばれ";
                    rText = Response_text;
                }
                else
                {
                    Response_text.enabled = false;
                    Response_text_e.enabled = true;
                    Response_text_e.text = "Try more";
                    rText = Response_text_e;
                }
                break;
            default:
                rText = Response_text;
                break;
        }

        Sequence appearance = DOTween.Sequence();
        // Appearance lasts 1.5 s: the scale grows to 1.2 while the face, frame and text fade in
        // over the first 0.5 s.
        appearance.Append(transform.DOScale(new Vector3(1.2f, 1.2f, 1), 1.5f)).Join(Response_Image.DOFade(1, 0.5f)).Join(textFrame.DOFade(1, 0.5f)).Join(rText.DOFade(1, 0.5f));

        Sequence disappearance = DOTween.Sequence();
        // Disappearance then scales to 1.6 with an InSine ease while all three fade out in 0.5 s,
        // so the whole effect takes 2 s.
        disappearance.Append(transform.DOScale(new Vector3(1.6f, 1.6f, 1), 0.5f).SetEase(Ease.InSine)).Join(Response_Image.DOFade(0, 0.5f)).Join(textFrame.DOFade(0, 0.5f)).Join(rText.DOFade(0, 0.5f));
        Sequence mySequence = DOTween.Sequence();
        // Close runs when the combined sequence ends.
        mySequence.Append(appearance).Append(disappearance).Play().OnComplete(Close);
    }

    public void Close()
    {
        // Instantly restores scale 1 and zero alpha so the next Show starts from the same state;
        // rText is the text object chosen by the last Show.
        transform.DOScale(new Vector3(1, 1, 1), 0);
        Response_Image.DOFade(0, 0);
        textFrame.DOFade(0, 0);
        rText.DOFade(0, 0);
        // Show does not reactivate this object.
        gameObject.SetActive(false);
    }
}
