/*
 * While a collider stays in its trigger, stores the number parsed from the name of that collider's
 * parent. RouletteManager uses this number to index its prize lists.
 */
using UnityEngine;

public class RouletterMarker : MonoBehaviour
{
    public int currentSector;
    private void OnTriggerStay(Collider other)
    {
        currentSector = System.Convert.ToInt32(other.transform.parent.name);
    }
}
