/*
 * Fits the shared drag logic of Hand_Min_Question_Drag to quiz 2 by naming the object a drag must
 * start on and the hour hand that turns with it.
 */
using UnityEngine;

/// <summary>
/// Minute hand of quiz 2 (see Hand_Min_Question_Drag).
/// </summary>
public class Hand_Min_Question2 : Hand_Min_Question_Drag
{
    #region Singleton
    protected static Hand_Min_Question2 instance;
    public static Hand_Min_Question2 Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Hand_Min_Question2)FindObjectOfType(typeof(Hand_Min_Question2));
                if (instance == null)
                {
                    Debug.LogError(typeof(Hand_Min_Question2) + " Instance Error");
                }
            }
            return instance;
        }
    }
    #endregion
    /// <summary>
    /// This must match the hand's object name in the scene, or onTouchStart never starts a drag.
    /// </summary>
    protected override string handName { get { return "hand_min_q2"; } }
    /// <summary>
    /// The hour hand is looked up through Hand_Hour_Question2's singleton each time it is read.
    /// </summary>
    protected override Transform hourHand { get { return Hand_Hour_Question2.Instance.transform; } }
}
