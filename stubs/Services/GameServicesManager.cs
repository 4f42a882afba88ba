// Stand-in for the game services (achievements, leaderboards): requests are only logged.
using UnityEngine;

public class GameServicesManager
{
    public static readonly GameServicesManager instance = new GameServicesManager();

    public void ReportAchievement(string id)
    {
        Debug.Log("GameServices: achievement " + id);
    }

    public void SubmitScore(string board, int score)
    {
        Debug.Log("GameServices: score " + score + " to " + board);
    }
}
