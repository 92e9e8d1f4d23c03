/*
 * Turns the quiz 1 minute hand to a given minute using a half-second DOTween rotation; other code
 * reaches the one scene instance through Instance, which finds it on first use.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Minute hand of quiz 1: shows the asked time.
/// </summary>
public class Hand_Min_Question1 : MonoBehaviour
{
    #region Singleton
    protected static Hand_Min_Question1 instance;
    public static Hand_Min_Question1 Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Hand_Min_Question1)FindObjectOfType(typeof(Hand_Min_Question1));
                if (instance == null)
                {
                    Debug.LogError(typeof(Hand_Min_Question1) + " Instance Error");
                }
            }
            return instance;
        }
    }
    #endregion

    public void setTime(int MIN)
    {
        // Six degrees per minute, negated so the hand turns clockwise; 45 gives -270.
        transform.DOLocalRotate(new Vector3(0, 0, -(6 * MIN)), 0.5f);
    }
}
