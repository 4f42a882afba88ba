/*
 * Raises the static OnWallJump event the first time an object whose tag contains "Ball" enters
 * this trigger during a turn. The flag resets when Shoot prepares a new turn.
 */
using UnityEngine;

public class JumpCaster : MonoBehaviour
{
    public delegate void EventHandler();

    bool shot;
    Wall wall;

    public static event EventHandler OnWallJump;

    public static void NotifyWallJump()
    {
        if (OnWallJump != null)
        {
            OnWallJump();
        }
    }

    void Awake()
    {
        wall = GetComponent<Wall>();
    }

    void OnEnable()
    {
        Shoot.EventDidPrepareNewTurn += NewTurn;
    }

    void OnDisable()
    {
        Shoot.EventDidPrepareNewTurn -= NewTurn;
    }

    void NewTurn()
    {
        shot = false;
    }

    void CastJump()
    {
        shot = true;
        // Once a turn: shot clears on a new turn.
        JumpCaster.NotifyWallJump();
    }

    void OnTriggerEnter(Collider other)
    {
        // This uses Contains, so any tag with "Ball" in it counts, whereas TriggerShot requires
        // the tag to be exactly "Ball".
        if (!shot && other.tag.Contains("Ball"))
        {
            CastJump();
        }
    }
}
