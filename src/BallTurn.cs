using UnityEngine;

/// <summary>
/// Spins the ball model about local X in step with the parent body's speed.
/// </summary>
public class BallTurn : MonoBehaviour
{
    private Rigidbody   rg  = null;
    public float        speed = 80;

	void Awake ()
    {
        rg = transform.parent.GetComponent<Rigidbody>();
    }

    void Update ()
    {
        float newSpeed = transform.localEulerAngles.x + (rg.velocity.magnitude * speed * Time.deltaTime);
        transform.localEulerAngles = new Vector3(newSpeed, 0, 0);
    }
}
