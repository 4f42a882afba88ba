/*
 * Holds the list of box rigidbodies that the box manager and the boxes share.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxContent : MonoBehaviour
{
	public List<Rigidbody> boxes;
}
