/*
 * Drives a kick animation through a static delegate: each enabled instance adds its Kick to
 * actionKick, so DoKick triggers every subscribed instance at once. A position change reported by
 * MoveAxis clears the shared Shoot state and then kicks. The kick is immediate once a first kick
 * has happened, and comes after 0.75 seconds before that.
 */
using UnityEngine;
using System.Collections;

public class AnimController : MonoBehaviour
{
	public 	delegate 	void 	ActionKick();
	public 	static 		ActionKick actionKick;
	
	public 				float 	offset  = 0;
	public 				float 	delay  = 0;
	
	private 			Animator 		anim;
	
	private 			Vector3 		initPos = Vector3.zero;

	private 			bool 		firstInit =	false;

    private 			int 		amountOfPlay = 1;

	#region Messages
	
	void Awake () 
	{
		anim = GetComponent<Animator>();
	}
	
	void OnEnable ()
	{
		MoveAxis.OnChangePos += PosToBall;
		actionKick += Kick;
	}
	
	void OnDisable ()
	{
		MoveAxis.OnChangePos -= PosToBall;
		actionKick -= Kick;
	}
	
	void Kick()
	{
		amountOfPlay++;
		anim.SetTrigger("Kick");
		// From here on PosToBall kicks without the 0.75 second wait.
		firstInit = true;
	}
	
	void Reset()
	{
		transform.position = Vector3.zero;
		transform.eulerAngles = Vector3.zero;
	}
	#endregion
	
	void PosToBall(){
		Shoot.share.simulate = false;

		Shoot.share.mousePos = new System.Collections.Generic.List<Vector3>();
	
		if (firstInit)
		{
			Kick();
		}
		else
		{
			Invoke("Kick", 0.75f);
		}
	}
	
	public static void DoKick(){
		// Needs at least one enabled instance, as a delegate with no subscribers is null.
		actionKick ();
	}
	
	IEnumerator WaitSimulation(){
		yield return new WaitForSeconds (delay);
	}
	
	IEnumerator WaitToStop(){
		yield return new WaitForSeconds (delay);
		anim.speed = 0;
	}
	
	IEnumerator SlowAnim(){
		while (anim.speed > 0) 
		{
			if (anim.speed > 0.2f) 
			{
				anim.speed -= 0.1f;
			}
			yield return new WaitForSeconds(0.1f);
		}
		
		yield return new WaitForEndOfFrame ();
	}
}
