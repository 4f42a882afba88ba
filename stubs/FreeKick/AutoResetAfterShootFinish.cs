// Replacement for the missing free-kick gameplay library: prepares the next turn.
using System.Collections;
using UnityEngine;

/// <summary>
/// Sets up the first turn on Start and, delay seconds (scaled) after each finished shot, the next
/// one through GameManager.SetLevel, unless the level is finished by then. DoReset sets up a turn
/// at once (a wait still pending from an earlier shot is then dropped).
/// </summary>
public class AutoResetAfterShootFinish : MonoBehaviour
{
    public delegate void EventHandler();
    public static EventHandler DoReset;

    public float delay = 1.5f;

    int turn;

    void OnEnable()
    {
        DoReset = NewTurn;
        GoalDetermine.EventFinishShoot += Finished;
    }

    void OnDisable()
    {
        GoalDetermine.EventFinishShoot -= Finished;
    }

    void Start()
    {
        NewTurn();
    }

    void Finished(bool isGoal, Area area)
    {
        StartCoroutine(AfterShot(turn));
    }

    IEnumerator AfterShot(int shotTurn)
    {
        yield return new WaitForSeconds(delay);

        if (shotTurn == turn && !HudSetter.finish)
        {
            NewTurn();
        }
    }

    void NewTurn()
    {
        turn++;

        if (GameManager.SetLevel != null)
        {
            GameManager.SetLevel();
        }
    }
}
