/*
 * At each new turn, moves this object to the ball's x and z at height 0 and turns it to face the
 * goalkeeper. It then raises the static OnChangePos event.
 */
using UnityEngine;

public class MoveAxis : MonoBehaviour
{
    public delegate void EventHandler();

    public static event EventHandler OnChangePos;

    public static void NotifyChangePos()
    {
        if (OnChangePos != null)
        {
            OnChangePos();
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
        this.transform.position = new Vector3(Shoot.share.transform.position.x, 0, Shoot.share.transform.position.z);
        this.transform.LookAt(GoalKeeper.share.transform.position, this.transform.up);
        NotifyChangePos();
    }
}
