// Stand-in for UniRate (the "rate this app" prompt): like a store, it answers that no prompt is due
// unless a test's own call sets isPromptDue, and writes each question to the log, e.g.
// "[rate] ShouldPromptForRating -> false". Host.Resetting makes it "not due" again.
using UnityEngine;

public class UniRate
{
    static UniRate instance;

    static UniRate()
    {
        Host.Resetting += () => instance = null;
    }

    public static UniRate Instance
    {
        get
        {
            if (instance == null) { instance = new UniRate(); }
            return instance;
        }
    }

    /// <summary>Only a test sets this; no setting or command of the example does.</summary>
    public bool isPromptDue;

    public bool ShouldPromptForRating()
    {
        Debug.Log("[rate] ShouldPromptForRating -> " + (isPromptDue ? "true" : "false"));
        return isPromptDue;
    }

    public void PromptIfNetworkAvailable()
    {
        Debug.Log("[rate] PromptIfNetworkAvailable");
    }
}
