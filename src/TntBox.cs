/*
 * When the ball hits it, hides and disables the box, plays its sound, blasts every body in the
 * parent's BoxContent list, spawns the effect prefab and destroys itself after 2.5 seconds.
 */
using UnityEngine;

public class TntBox : ExplodeHelper
{
	public GameObject fxPrefab;

	public void Explode()
	{
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<BoxCollider>().enabled = false;
		GetComponent<AudioSource>().Play();
		GetComponent<MeshRenderer>().enabled = false;

		BoxContent bc = transform.parent.GetComponent<BoxContent>();

		ApplyExplosion(bc.boxes);

		InstanceFx();

		Destroy(gameObject,2.5f);
	}

	void InstanceFx ()
	{
		Instantiate(fxPrefab,transform.position,Quaternion.identity);
	}

	void OnCollisionEnter(Collision collision)
	{
		if(!collision.transform.CompareTag("Ball"))
			return;

		Explode();
	}
}
