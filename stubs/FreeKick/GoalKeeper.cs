// Replacement for the missing free-kick gameplay library: the keeper's root object.
using UnityEngine;

/// <summary>
/// Sits on the keeper's root, placed at the middle of the goal line; its body (a child with
/// GoalKeeperHorizontalFly and a trigger BoxCollider) stops the ball.
/// </summary>
public class GoalKeeper : MonoBehaviour
{
    public static GoalKeeper share;

    Vector3 home;

    void Awake()
    {
        share = this;
        home = transform.position;
    }

    public void reset()
    {
        transform.position = home;
    }
}
