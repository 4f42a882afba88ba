/*
 * Keeps the AudioSource on this object muted whenever the music setting is off, applying the
 * setting on enable and on every change event.
 */
using UnityEngine;

public class MusicSetter : MonoBehaviour
{
    private AudioSource aus;

    private void Awake()
    {
        aus = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        SetAudio();

        SettingsManager.OnChangeMusic += SetAudio;
    }

    void OnDisable()
    {
        SettingsManager.OnChangeMusic -= SetAudio;
    }

    //PRIVATE METHODS
    void SetAudio()
    {
        aus.mute = !SettingsManager.music;
    }
}
