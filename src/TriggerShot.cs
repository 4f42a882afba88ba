/*
 * Marks the moment the ball is kicked. At each new turn it clears ballIsShot, sets anim back to
 * speed 1, and places this trigger by the ball, facing the goalkeeper. When an object tagged
 * exactly "Ball" enters, it sets ballIsShot and raises OnBallIsShot.
 */
using UnityEngine;

public class TriggerShot : MonoBehaviour
{
    public delegate void EventHandler();

    public static bool ballIsShot = false;
    public float offset;
    public Animator anim;

    public static event EventHandler OnBallIsShot;

    public static void NotifyBallIsShot()
    {
        if (OnBallIsShot != null)
        {
            OnBallIsShot();
        }
    }

    void OnEnable()
    {
        Shoot.EventDidPrepareNewTurn += PosToBall;
    }

    void OnDisable()
    {
        Shoot.EventDidPrepareNewTurn -= PosToBall;
    }

    void PosToBall()
    {
        anim.speed = 1;
        ballIsShot = false;
        Vector3 directionBallToGoalKeeper = (GoalKeeper.share.transform.position - Shoot.share.transform.position).normalized;
        // Subtracting the direction times -offset adds offset along the ball-to-keeper direction.
        // A positive offset therefore moves the trigger from the ball's ground point toward the
        // keeper.
        this.transform.position = new Vector3(Shoot.share.transform.position.x, 0, Shoot.share.transform.position.z) - (directionBallToGoalKeeper) * -offset;
        this.transform.LookAt(GoalKeeper.share.transform.position, this.transform.up);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Ball")
        {
            return;
        }

        anim.speed = 1;
        ballIsShot = true;
        TriggerShot.NotifyBallIsShot();
    }
}
