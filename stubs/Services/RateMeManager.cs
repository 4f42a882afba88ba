// Stand-in for the rating prompt service: the prompt is only logged.
using UnityEngine;

public class RateMeManager
{
    public static readonly RateMeManager instance = new RateMeManager();

    public void ShowRate()
    {
        Debug.Log("RateMe: rate prompt shown");
    }
}
