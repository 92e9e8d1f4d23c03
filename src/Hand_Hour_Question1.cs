/*
 * Turns the quiz 1 hour hand to a time it is given, using a half-second DOTween rotation; other
 * code reaches the one scene instance through Instance, which finds it on first use.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Hour hand of quiz 1: shows the asked time.
/// </summary>
public class Hand_Hour_Question1 : MonoBehaviour
{
    #region Singleton
    protected static Hand_Hour_Question1 instance;
    public static Hand_Hour_Question1 Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Hand_Hour_Question1)FindObjectOfType(typeof(Hand_Hour_Question1));
                if (instance == null)
                {
                    Debug.LogError(typeof(Hand_Hour_Question1) + " Instance Error");
                }
            }
            return instance;
        }
    }
    #endregion

    public void setTime(int HOUR, int MIN)
    {
        // Integer math gives 30 degrees per hour plus half a degree per minute, with the fraction
        // dropped, and the result is negated so the hand turns clockwise; 3:45 gives -(90 + 22) =
        // -112.
        float rotation_h = -((360 * HOUR / 12) + (30 * MIN / 60));
        transform.DOLocalRotate(new Vector3(0, 0, rotation_h), 0.5f);
    }
}
