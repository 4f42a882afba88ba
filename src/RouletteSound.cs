/*
 * Plays the AudioSource on each collider that leaves this object's trigger.
 */
using UnityEngine;

public class RouletteSound : MonoBehaviour
{
    private void OnTriggerExit(Collider other)
    {
        other.GetComponent<AudioSource>().Play();
    }
}
