using UnityEngine;

/// <summary>
/// Spins the ball model about local X in step with the parent body's speed.
/// </summary>
public class BallTurn : MonoBehaviour
{
    private Rigidbody   rg  = null;
    public float        speed = 80;
    // Kept here: the angle read back from the rotation folds past 90 degrees.
    private float       angle = 0;

	void Awake ()
    {
        rg = transform.parent.GetComponent<Rigidbody>();
        angle = transform.localEulerAngles.x;
    }

    void Update ()
    {
        angle = Mathf.Repeat(angle + (rg.velocity.magnitude * speed * Time.deltaTime), 360f);
        transform.localEulerAngles = new Vector3(angle, 0, 0);
    }
}
