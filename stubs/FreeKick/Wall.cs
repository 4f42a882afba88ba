// Replacement for the missing free-kick gameplay library: the defenders' wall.
using UnityEngine;

/// <summary>
/// Sits on the wall object with a trigger BoxCollider (default size and center); the box is the
/// object's position +- size / 2, size set here as the object's scale. The wall stands on the
/// ground 9.15 m from the ball toward the middle of the goal line (GoalDetermine's position).
/// Without a wall the collider is off.
/// </summary>
public class Wall : MonoBehaviour
{
    public static Wall share;

    public float distance = 9.15f;
    public Vector3 size = new Vector3(2.4f, 1.8f, 0.5f);

    Collider box;

    public bool IsWall
    {
        get { return box.enabled; }
        set { box.enabled = value; }
    }

    void Awake()
    {
        share = this;
        box = GetComponent<Collider>();
        transform.localScale = size;
        IsWall = false;
    }

    public void setWall(Vector3 ballPosition)
    {
        Vector3 goal = GoalDetermine.share.transform.position;
        Vector3 toGoal = new Vector3(goal.x - ballPosition.x, 0, goal.z - ballPosition.z).normalized;
        Vector3 spot = new Vector3(ballPosition.x, 0, ballPosition.z) + toGoal * distance;
        transform.localScale = size;
        transform.position = new Vector3(spot.x, size.y / 2f, spot.z);
    }
}
