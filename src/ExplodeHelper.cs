/*
 * Pushes each given body away from this object with the configured force and radius.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplodeHelper : Box
{
	[Header("Explosion Setup")]
	public float force = 10f;
	public float radius = 10f;

	public void ApplyExplosion(List<Rigidbody> bodies)
	{
		foreach(Rigidbody r in bodies)
			r.AddExplosionForce(force,transform.position,radius);
	}
}
