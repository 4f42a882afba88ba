/*
 * Hides the item when the scene starts and whenever Complete is called, then shows it again after
 * speed seconds.
 */
using UnityEngine;
using System.Collections;

public class BlinkerTicTac : MonoBehaviour
{
	public GameObject item;

	public float speed = 2f;

	void Start()
	{
		Complete();
	}

	public void Complete ()
	{
		item.SetActive(false);

		StartCoroutine(TicTac());
	}

	IEnumerator TicTac()
	{
		yield return new WaitForSeconds(speed);

		item.SetActive(true);

		yield return new WaitForEndOfFrame();
	}
}
