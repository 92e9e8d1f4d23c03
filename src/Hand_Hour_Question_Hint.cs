using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hint hour hand of quiz 2: hidden until the hint shows the asked time.
/// </summary>
public class Hand_Hour_Question_Hint : MonoBehaviour
{
    #region Singleton
    protected static Hand_Hour_Question_Hint instance;
    public static Hand_Hour_Question_Hint Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Hand_Hour_Question_Hint)FindObjectOfType(typeof(Hand_Hour_Question_Hint));
                if (instance == null)
                {
                    Debug.LogError(typeof(Hand_Hour_Question_Hint) + " Instance Error");
                }
            }
            return instance;
        }
    }
    #endregion
    Image image;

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

    public void setTime(int HOUR, int MIN)
    {
        float rotation_h = -((360 * HOUR / 12) + (30 * MIN / 60));
        transform.eulerAngles = new Vector3(0, 0, rotation_h);
        image.enabled = true;
    }
}
