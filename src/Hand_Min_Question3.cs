using UnityEngine;

/// <summary>
/// Minute hand of quiz 3 (see Hand_Min_Question_Drag).
/// </summary>
public class Hand_Min_Question3 : Hand_Min_Question_Drag
{
    #region Singleton
    protected static Hand_Min_Question3 instance;
    public static Hand_Min_Question3 Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Hand_Min_Question3)FindObjectOfType(typeof(Hand_Min_Question3));
                if (instance == null)
                {
                    Debug.LogError(typeof(Hand_Min_Question3) + " Instance Error");
                }
            }
            return instance;
        }
    }
    #endregion
    protected override string handName { get { return "hand_min_q3"; } }
    protected override Transform hourHand { get { return Hand_Hour_Question3.Instance.transform; } }

    /// <summary>
    /// Sets the clock to the question time; the child moves this hand from there.
    /// </summary>
    public void setTimeQuestion(int MIN)
    {
        Controller_Question_Clock.Instance.now_m = MIN;
        transform.eulerAngles = new Vector3(0, 0, -(6 * MIN));
    }
}
