/*
 * Plays the AudioSource on this object each time it is enabled; the source is cached in Awake,
 * which runs before the first OnEnable.
 */
using UnityEngine;

public class PlayOnEnable : MonoBehaviour
{
    private AudioSource aus;

    void Awake()
    {
        aus = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        aus.Play();
    }
}
