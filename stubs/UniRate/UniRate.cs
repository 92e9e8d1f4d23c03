// Stand-in for UniRate (the "rate this app" prompt): it answers that no prompt is due and writes
// each question to the log, e.g. "[rate] ShouldPromptForRating -> false".
using UnityEngine;

public class UniRate
{
    static UniRate instance;

    public static UniRate Instance
    {
        get
        {
            if (instance == null) { instance = new UniRate(); }
            return instance;
        }
    }

    public bool ShouldPromptForRating()
    {
        Debug.Log("[rate] ShouldPromptForRating -> false");
        return false;
    }

    public void PromptIfNetworkAvailable()
    {
        Debug.Log("[rate] PromptIfNetworkAvailable");
    }
}
