/*
 * When the ball hits it, scatters the fragments near the box and frees them with gravity off. A
 * frame later it blasts them with ExplodeHelper's force, then turns gravity back on and destroys
 * the box after 2.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CrystalBox : ExplodeHelper
{
	public List<Rigidbody> fragments;

	public void Explode()
	{
		StartCoroutine(ExplodeSecuence());
	}

	IEnumerator ExplodeSecuence()
	{
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<BoxCollider>().enabled = false;

		foreach(Rigidbody r in fragments)
		{
			r.transform.localPosition = new Vector3(Random.Range(-0.1f,0.1f),Random.Range(0.05f,0.1f),Random.Range(0.05f,0.1f));
			r.useGravity = false;
			r.isKinematic = false;
		}

		yield return new WaitForEndOfFrame();

		GetComponent<AudioSource>().Play();

		ApplyExplosion(fragments);

		yield return new WaitForEndOfFrame();

		// Gravity comes back a frame after the blast, so the first push acts without it.
		foreach(Rigidbody r in fragments)
		{
			r.useGravity = true;
		}

		yield return new WaitForEndOfFrame();

		Destroy(gameObject,2.5f);
	}

	void OnCollisionEnter(Collision collision)
	{
		if(!collision.transform.CompareTag("Ball"))
			return;

		Explode();
	}
}
