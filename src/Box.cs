/*
 * A destroyed box removes its Rigidbody from its parent's BoxContent list.
 */
using UnityEngine;

public class Box : MonoBehaviour
{
	public void OnDestroy()
	{
		BoxContent bc = transform.parent.GetComponent<BoxContent>();
		bc.boxes.Remove(GetComponent<Rigidbody>());
	}

	//END
}
