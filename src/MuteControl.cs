/*
 * Hides control at each new turn, then shows it again once anim's speed has fallen to zero or
 * below, checking every frame.
 */
using UnityEngine;

public class MuteControl : MonoBehaviour {

    public GameObject control;
    public Animator anim;

	void OnEnable () {
        Shoot.EventDidPrepareNewTurn += OffControl;
    }

    void OnDisable()
    {
        Shoot.EventDidPrepareNewTurn -= OffControl;
    }

    void OffControl()
    {
        control.gameObject.SetActive(false);
    }

	void Update () {
		if(anim.speed <= 0 && !control.gameObject.activeSelf) {
            control.gameObject.SetActive(true);
        }
	}
}
