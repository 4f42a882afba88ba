/*
 * When the ball hits it, plays a sound and then calls BoxManager.Reset after 0.6 seconds.
 */
using UnityEngine;

public class BoxReset : Box
{
	void Action ()
	{
		GetComponent<AudioSource>().Play();

		Invoke("Reset",0.6f);
	}

	void Reset()
	{
		BoxManager.Reset();
	}

	void OnCollisionEnter(Collision collision)
	{
		if(!collision.transform.CompareTag("Ball"))
			return;

		Action();
	}
}
