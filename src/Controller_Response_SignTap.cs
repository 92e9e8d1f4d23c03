/*
 * Loops a tap hint on its own from Start: the image fades out and shrinks over 0.8 s, pauses for
 * 0.6 s, and repeats without end.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins;
using UnityEngine.UI;

public class Controller_Response_SignTap : MonoBehaviour
{
    protected static Controller_Response_SignTap instance;
    public static Controller_Response_SignTap Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Response_SignTap)FindObjectOfType(typeof(Controller_Response_SignTap));

                if (instance == null)
                {
                    Debug.LogError("Controller_Response_SignTap Instance Error");
                }
            }

            return instance;
        }
    }

    public Image image_sign_1;
    private Sequence fadeT;
    void Start()
    {
        // Sets alpha to 0.7 at once as the starting point of the first fade.
        image_sign_1.DOFade(0.7f, 0);
        Sequence mySequence = DOTween.Sequence();
        // The fade uses InSine and the shrink to 0.1 uses OutBounce, and the two run together.
        mySequence.Append(image_sign_1.DOFade(0, 0.8f).SetEase(Ease.InSine)).Join(image_sign_1.rectTransform.DOScale(0.1f, 0.8f).SetEase(Ease.OutBounce));
        fadeT = DOTween.Sequence();
        fadeT.Append(mySequence).AppendInterval(0.6f);
        // -1 loops repeats forever; the sequence is kept in fadeT.
        fadeT.Play().SetLoops(-1, LoopType.Incremental);
    }
}
