// Stand-in for Stan's Assets' Google Analytics client (SA.Analytics.Google): nothing is sent; each
// hit is written to the log, e.g. "[analytics] event Close_Question button Scene_Question 1".
using UnityEngine;

namespace SA.Analytics.Google
{
    public static class Manager
    {
        static readonly AnalyticsClient client = new AnalyticsClient();

        public static AnalyticsClient Client
        {
            get { return client; }
        }
    }

    public class AnalyticsClient
    {
        public void SendEventHit(string CATEGORY, string ACTION, string LABEL, long VALUE, bool NON_INTERACTION = false)
        {
            Debug.Log("[analytics] event " + CATEGORY + " " + ACTION + " " + LABEL + " " + VALUE);
        }
    }
}
