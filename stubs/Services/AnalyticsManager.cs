// Stand-in for the analytics service: events are only logged.
using UnityEngine;

public class AnalyticsManager
{
    public static readonly AnalyticsManager instance = new AnalyticsManager();

    public void SendEvent(string category, string action, string label = "", int value = -1)
    {
        Debug.Log("Analytics: " + category + " | " + action + " | " + label + " | " + value);
    }
}
