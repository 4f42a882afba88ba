/*
 * Mutes this object's AudioSource whenever the effects setting is off, applying it on enable and
 * on each OnChangeFx event.
 */
using UnityEngine;

public class FxSetter : MonoBehaviour
{
    AudioSource aus;

    private void Awake()
    {
        aus = GetComponent<AudioSource>();
    }
	
	private void OnEnable()
	{
        SetAudio();
        SettingsManager.OnChangeFx += SetAudio;        
	}
    private void OnDisable()
    {
        SettingsManager.OnChangeFx -= SetAudio;
    }
    void SetAudio()
    {
        aus.mute = !SettingsManager.fx;
    }
}
