// Replacement for the missing free-kick gameplay library: places the camera for each turn.
using UnityEngine;

/// <summary>
/// Sits on the main camera. Each turn the camera stands on the line from the middle of the goal
/// through the ball, distance metres from the goal (behind the ball) and height metres up,
/// looking at lookHeight above the middle of the goal line (GoalDetermine's position), so the
/// goal is framed the same way at every spot. fieldOfView is vertical, in degrees.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public static CameraManager share;

    public float distance = 45f;
    public float height = 3f;
    public float fieldOfView = 30f;
    public float lookHeight = 1.22f;

    void Awake()
    {
        share = this;
    }

    public void reset()
    {
        Vector3 ball = Shoot.share.transform.position;
        Vector3 lookAt = GoalDetermine.share.transform.position + Vector3.up * lookHeight;
        Vector3 back = new Vector3(ball.x - lookAt.x, 0, ball.z - lookAt.z).normalized;
        GetComponent<Camera>().fieldOfView = fieldOfView;
        transform.position = new Vector3(lookAt.x, 0, lookAt.z) + back * distance + Vector3.up * height;
        transform.LookAt(lookAt);
    }
}
