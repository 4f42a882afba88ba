/*
 * Fires the Animator's "Jump" trigger each time JumpCaster.OnWallJump is raised while this object
 * is enabled; the Animator is cached in Awake.
 */
using UnityEngine;

public class WallAnim : MonoBehaviour
{
    Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void OnEnable()
    {
        JumpCaster.OnWallJump += Jump;
    }

    void OnDisable()
    {
        JumpCaster.OnWallJump -= Jump;
    }

    void Jump()
    {
        anim.SetTrigger("Jump");
    }
}
