/*
 * Spawns the current level's box prefab at boxesPos and holds its boxes kinematic and as triggers,
 * then hands them to physics on the next turn. Init runs on Start and whenever the static Reset
 * delegate is invoked, replacing any earlier set. NewTurn runs on Start and on Shoot's new-turn
 * event.
 */
using UnityEngine;

public class BoxManager : MonoBehaviour
{
	public delegate void DelegatorHandler();
	public static DelegatorHandler Reset;

	public Transform boxesPos;

	GameObject boxes;

	bool activeBoxes;

	void Start()
	{
		Init();
		NewTurn();
	}

	void OnEnable()
	{
		Reset += Init;
		Shoot.EventDidPrepareNewTurn += NewTurn;
	}//end oe

	void OnDisable()
	{
		Reset -= Init;
		Shoot.EventDidPrepareNewTurn -= NewTurn;
	}//end od

	void Init()
	{
		if(boxes != null)
			Destroy(boxes);

		if(!GameManager.currentLevel.boxes || GameManager.currentLevel.boxesPrefab == null)
			return;

		boxes = Instantiate(GameManager.currentLevel.boxesPrefab,boxesPos.position,Quaternion.identity);

		BoxContent bc = boxes.GetComponent<BoxContent>();

		foreach(Rigidbody r in bc.boxes)
		{
			r.isKinematic = true;
			r.GetComponent<BoxCollider>().isTrigger = true;
		}

		activeBoxes = true;
	}

	void NewTurn()
	{
		// activeBoxes lets NewTurn release boxes once per spawn; later turns do nothing until Init
		// runs again.
		if(!activeBoxes)
			return;

		activeBoxes = false;

		BoxContent bc = boxes.GetComponent<BoxContent>();

		foreach(Rigidbody r in bc.boxes)
		{
			r.isKinematic = false;
			r.GetComponent<BoxCollider>().isTrigger = false;
		}
	}
}
