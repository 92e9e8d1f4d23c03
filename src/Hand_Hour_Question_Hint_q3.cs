using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Hint hour hand of quiz 3: waits hidden at the question time, and the hint moves it to the answer.
/// </summary>
public class Hand_Hour_Question_Hint_q3 : MonoBehaviour
{
    #region Singleton
    protected static Hand_Hour_Question_Hint_q3 instance;
    public static Hand_Hour_Question_Hint_q3 Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Hand_Hour_Question_Hint_q3)FindObjectOfType(typeof(Hand_Hour_Question_Hint_q3));
                if (instance == null)
                {
                    Debug.LogError(typeof(Hand_Hour_Question_Hint_q3) + " Instance Error");
                }
            }
            return instance;
        }
    }
    #endregion
    Image image;
    float baseRotation;

    void Awake()
    {
        // Hidden by its image, so the object stays active and Instance can find it.
        image = GetComponent<Image>();
        image.enabled = false;
    }

    public void hide()
    {
        image.enabled = false;
    }

    /// <summary>
    /// The question time, where the hint starts from.
    /// </summary>
    public void setBaseTime(int HOUR, int MIN)
    {
        baseRotation = -((360 * HOUR / 12) + (30 * MIN / 60));
        transform.eulerAngles = new Vector3(0, 0, baseRotation);
    }

    public void setHintTime(int HOUR, int MIN)
    {
        float rotation_h = -((360 * HOUR / 12) + (30 * MIN / 60));
        transform.eulerAngles = new Vector3(0, 0, baseRotation);
        image.enabled = true;
        transform.DOLocalRotate(new Vector3(0, 0, rotation_h), 1.0f);
    }
}
