// Replacement for the missing free-kick gameplay library: the keeper's body moving sideways.
using UnityEngine;

/// <summary>
/// Sits on the keeper's body, a child of the keeper root, with a trigger BoxCollider (default
/// size and center: the box is the body's position +- scale / 2). While a shot flies the body
/// moves along x toward where the ball is aimed, at speed, no further than maxX from the middle.
/// </summary>
public class GoalKeeperHorizontalFly : MonoBehaviour
{
    public static GoalKeeperHorizontalFly share;

    public float speed;                 // metres a second, set by GoalKeeperLevel
    public float reach = 0.5f;          // half the body's width, set by GoalKeeperLevel
    public float height = 1.9f;
    public float depth = 0.5f;
    public float front = 0.4f;          // body centre in front of the goal line
    public float maxX = 1.5f;

    void Awake()
    {
        share = this;
    }

    public void reset()
    {
        transform.localScale = new Vector3(reach * 2f, height, depth);
        transform.localPosition = new Vector3(0, height / 2f, -front);
    }

    void Update()
    {
        if (!Shoot.share.simulate)
        {
            return;
        }

        Vector3 p = transform.localPosition;
        float goalX = Mathf.Clamp(Shoot.share.aimPoint.x - transform.parent.position.x, -maxX, maxX);
        p.x = Mathf.MoveTowards(p.x, goalX, speed * Time.deltaTime);
        transform.localPosition = p;
    }
}
