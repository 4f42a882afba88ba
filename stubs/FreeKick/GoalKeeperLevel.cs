// Replacement for the missing free-kick gameplay library: the keeper's skill by level.
using UnityEngine;

/// <summary>
/// Sits on the keeper's root. Level 0 stands still in the middle (reach 0.5 m each side); each
/// level adds 0.5 m/s of sideways speed and 0.05 m of reach (level 13: 6.5 m/s, 1.15 m).
/// </summary>
public class GoalKeeperLevel : MonoBehaviour
{
    public static GoalKeeperLevel share;

    public float speedPerLevel = 0.5f;
    public float baseReach = 0.5f;
    public float reachPerLevel = 0.05f;

    void Awake()
    {
        share = this;
    }

    public void setLevel(int level)
    {
        level = Mathf.Clamp(level, 0, 13);
        GoalKeeperHorizontalFly body = GoalKeeperHorizontalFly.share;
        body.speed = speedPerLevel * level;
        body.reach = baseReach + reachPerLevel * level;
        Vector3 scale = body.transform.localScale;
        body.transform.localScale = new Vector3(body.reach * 2f, scale.y, scale.z);
    }
}
