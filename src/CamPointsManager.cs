/*
 * Moves a camera to a chosen point, lerping position and Euler rotation together at a steady speed
 * in units per second. A new request stops any move in progress before starting its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CamPointsManager : MonoBehaviour
{
	public static CamPointsManager instance;

	public Transform cam;
	public float speed = 100f;

	public List<Transform> points;

	void Awake()
	{
		instance = this;
	}

	public void SetPointCam(int index)
	{
		SetPointCam(points[index]);
	}

	public void SetPointCam(Transform point)
	{
		StopAllCoroutines();
		StartCoroutine(MoveToPoint(point));
	}

	IEnumerator MoveToPoint(Transform point)
	{
		float step = 0;

		Vector3 origin = cam.position;
		Vector3 destiny = point.position;

		Vector3 originRot = cam.eulerAngles;
		Vector3 destinyRot = point.eulerAngles;

		float distance = Vector3.Distance(origin,destiny);

		while(step < 1)
		{
			// step rises by speed/distance per second; for example, speed 100 over 50 units gives
			// 2 per second, so the move takes half a second.
			step += speed / distance * Time.deltaTime;

			if(step >= 1)
				step = 1;

			cam.position = Vector3.Lerp(origin,destiny,step);
			cam.eulerAngles = Vector3.Lerp(originRot,destinyRot,step);

			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForEndOfFrame();
	}
}
