using UnityEngine;

public class LaserFromCam : MonoBehaviour {
    public static LaserFromCam instance;

	public Camera cam;
	public LayerMask mask;
	
	RaycastHit hit;

	public Transform target;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Mouse-up is polled in FixedUpdate, so a release landing on a frame with no physics step can
	/// be missed.
	/// </summary>
	void FixedUpdate()
	{
		if(Input.GetMouseButtonUp(0))
			CastLaser();
	}

	void CastLaser()
	{
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);

		// Only colliders on the mask layers count; a miss leaves the target where it was.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
		{
            target.position = hit.point;
		}
	}

}
