/*
 * Freezes the Animator by setting its speed to zero when the OnClimax animation event fires.
 */
using UnityEngine;

public class AnimEvents : MonoBehaviour
{
	private Animator anim;
	
	void Awake ()
	{
		anim = GetComponent<Animator>();
	}

	public void OnClimax()
	{
		anim.speed = 0;
	}
}
