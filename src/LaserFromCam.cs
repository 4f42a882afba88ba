using UnityEngine;

// Before the default order, so the shot that a release fires reads the target it moved to.
[DefaultExecutionOrder(-1)]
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
	/// Mouse-up is polled every frame, so no release is missed.
	/// </summary>
	void Update()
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
