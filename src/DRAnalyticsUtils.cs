/*
 * Sends an analytics event; there is no analytics service here, so the event is only logged.
 */
using System.Collections.Generic;
using UnityEngine;

public class DRAnalyticsUtils
{
    public static void SendAnalytics(string eventName, Dictionary<string, object> parameters)
    {
        Debug.Log("Analytics: " + eventName + " (" + string.Join(", ", parameters) + ")");
    }
}
