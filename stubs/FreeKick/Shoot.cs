// Replacement for the missing free-kick gameplay library: the ball, its placement, input and kick.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the ball (Rigidbody + SphereCollider, tag "Ball"). A press and release of the mouse
/// (tap or swipe) kicks the ball at the point under the release, on the goal plane; in precision
/// mode at LaserFromCam's target. The ball flies a ballistic path that reaches the aim point after
/// a flight time growing with the distance.
/// </summary>
public class Shoot : MonoBehaviour
{
    public delegate void EventHandler();
    public static event EventHandler EventDidPrepareNewTurn;
    public static Shoot share;

    // Spot ranges: x from min to max, z from -min to -max (in front of the goal line at z = 0).
    public float _distanceMinX = -8f;
    public float _distanceMaxX = 8f;
    public float _distanceMinZ = 18f;
    public float _distanceMaxZ = 30f;

    public float BallPositionX;
    public float BallPositionZ;

    public float radius = 0.11f;
    public float flightTime = 0.4f;     // seconds added to every flight
    public float flightSpeed = 30f;     // metres of ground distance per further second
    public float maxHeight = 10f;

    // True from the kick until the next turn is prepared.
    public bool simulate;
    // Screen points of the current press, from mouse down to release.
    public List<Vector3> mousePos = new List<Vector3>();
    // Where the current shot is aimed.
    public Vector3 aimPoint;

    Rigidbody rb;
    bool pressed;

    public GameObject _ball
    {
        get { return gameObject; }
    }

    void Awake()
    {
        share = this;
        rb = GetComponent<Rigidbody>();
        rb.isKinematic = true;
    }

    public void reset()
    {
        reset(Random.Range(_distanceMinX, _distanceMaxX), -Random.Range(_distanceMinZ, _distanceMaxZ));
    }

    public void reset(float x, float z)
    {
        BallPositionX = x;
        BallPositionZ = z;
        rb.velocity = Vector3.zero;
        rb.isKinematic = true;
        transform.position = new Vector3(x, radius, z);
        simulate = false;
        pressed = false;
        mousePos = new List<Vector3>();

        if (EventDidPrepareNewTurn != null)
        {
            EventDidPrepareNewTurn();
        }
    }

    void Update()
    {
        if (simulate || HudSetter.finish)
        {
            pressed = false;
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            pressed = true;
            mousePos = new List<Vector3>();
        }

        if (!pressed)
        {
            return;
        }

        mousePos.Add(Input.mousePosition);

        if (Input.GetMouseButtonUp(0))
        {
            pressed = false;
            Vector3 aim;

            if (Aim(out aim))
            {
                Kick(aim);
            }
        }
    }

    bool Aim(out Vector3 aim)
    {
        if (SettingsManager.precisionMode && LaserFromCam.instance != null && LaserFromCam.instance.target != null)
        {
            aim = LaserFromCam.instance.target.position;
        }
        else
        {
            // The ray through the release point, cut with the goal plane.
            Ray ray = Camera.main.ScreenPointToRay(mousePos[mousePos.Count - 1]);
            float lineZ = GoalDetermine.share.transform.position.z;
            aim = Vector3.zero;

            if (ray.direction.z < 0.01f)
            {
                return false;
            }

            aim = ray.origin + ray.direction * ((lineZ - ray.origin.z) / ray.direction.z);
        }

        // Points below the grass give a shot along the ground.
        aim.y = Mathf.Clamp(aim.y, radius, maxHeight);
        return true;
    }

    void Kick(Vector3 aim)
    {
        Vector3 start = transform.position;
        Vector3 ground = new Vector3(aim.x - start.x, 0, aim.z - start.z);
        float t = flightTime + ground.magnitude / flightSpeed;

        // p(t) = start + v t + g t^2 / 2 = aim
        rb.isKinematic = false;
        rb.useGravity = true;
        rb.velocity = (aim - start) / t - Physics.gravity * (t / 2f);

        aimPoint = aim;
        simulate = true;
        GoalDetermine.share.StartShot(t);
    }

    /// <summary>
    /// The keeper's and the wall's trigger colliders stop the ball: the shot ends as a miss.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        for (Transform t = other.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<GoalKeeper>() != null || t.GetComponent<Wall>() != null)
            {
                Stop();
                return;
            }
        }
    }

    /// <summary>
    /// So does a solid body in front of the goal line (a target); one behind it (a box in the net)
    /// is reached only after the goal is counted.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.bounds.max.z < GoalDetermine.share.transform.position.z)
        {
            Stop();
        }
    }

    void Stop()
    {
        if (!simulate || !GoalDetermine.share.inPlay)
        {
            return;
        }

        rb.velocity = Vector3.zero;
        rb.isKinematic = true;
        GoalDetermine.share.Finish(false, Area.None);
    }
}
