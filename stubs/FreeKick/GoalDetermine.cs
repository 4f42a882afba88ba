// Replacement for the missing free-kick gameplay library: decides goal or miss once a shot.
using UnityEngine;

/// <summary>
/// Sits on the goal, its position the middle of the goal line. The goal opens toward -z:
/// posts at x = +-halfWidth, bar at y = height. Raises EventFinishShoot exactly once a shot.
/// </summary>
public class GoalDetermine : MonoBehaviour
{
    public delegate void EventHandler(bool isGoal, Area area);
    public static event EventHandler EventFinishShoot;
    public static GoalDetermine share;

    public float halfWidth = 3.66f;
    public float height = 2.44f;
    public float extraTime = 1f;    // seconds past the planned arrival before a miss

    // True from the kick until the shot is decided.
    public bool inPlay;

    float deadline;
    Vector3 last;

    void Awake()
    {
        share = this;
    }

    public void reset()
    {
        inPlay = false;
    }

    public void StartShot(float flightTime)
    {
        inPlay = true;
        deadline = Time.time + flightTime + extraTime;
        last = Shoot.share.transform.position;
    }

    void Update()
    {
        if (!inPlay)
        {
            return;
        }

        Vector3 goal = transform.position;
        Vector3 now = Shoot.share.transform.position;

        if (last.z < goal.z && now.z >= goal.z)
        {
            // Where the ball's centre crossed the goal line, between the two frames.
            Vector3 cross = Vector3.Lerp(last, now, (goal.z - last.z) / (now.z - last.z));
            float x = cross.x - goal.x;
            float y = cross.y - goal.y;

            if (Mathf.Abs(x) < halfWidth && y >= 0 && y < height)
            {
                Finish(true, AreaOf(x, y));
            }
            else
            {
                Finish(false, Area.None);
            }

            return;
        }

        last = now;

        if (Time.time > deadline)
        {
            Finish(false, Area.None);
        }
    }

    Area AreaOf(float x, float y)
    {
        bool top = y > height * 2f / 3f;

        if (x < -halfWidth / 3f)
        {
            return top ? Area.CornerLeft : Area.Left;
        }

        if (x > halfWidth / 3f)
        {
            return top ? Area.CornerRight : Area.Right;
        }

        return top ? Area.Top : Area.Normal;
    }

    public void Finish(bool isGoal, Area area)
    {
        if (!inPlay)
        {
            return;
        }

        inPlay = false;

        if (EventFinishShoot != null)
        {
            EventFinishShoot(isGoal, area);
        }
    }
}
