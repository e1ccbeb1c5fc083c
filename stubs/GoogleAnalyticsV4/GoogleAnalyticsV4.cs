// Stand-in for the Google Analytics plugin: events are logged, nothing is sent.
using UnityEngine;

public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics: " + eventCategory + " | " + eventAction + " | " + eventLabel + " | " + value);
    }
}
