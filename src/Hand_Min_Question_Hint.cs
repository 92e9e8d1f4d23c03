using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hint minute hand of quiz 2: hidden until the hint shows the asked time.
/// </summary>
public class Hand_Min_Question_Hint : MonoBehaviour
{
    #region Singleton
    protected static Hand_Min_Question_Hint instance;
    public static Hand_Min_Question_Hint Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Hand_Min_Question_Hint)FindObjectOfType(typeof(Hand_Min_Question_Hint));
                if (instance == null)
                {
                    Debug.LogError(typeof(Hand_Min_Question_Hint) + " Instance Error");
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

    public void setTime(int MIN)
    {
        transform.eulerAngles = new Vector3(0, 0, -(6 * MIN));
        image.enabled = true;
    }
}
