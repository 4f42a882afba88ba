/*
 * Plays a crowd clip after each finished shot: the good clip when the shot scored a goal or the
 * static score rose since the previous shot, otherwise the evil clip.
 */
using UnityEngine;

public class AudienceAudio : MonoBehaviour
{
	private AudioSource 				aus;
	public 	AudioClip 					clipGood;
	public 	AudioClip 					clipEvil;
	private int 						lastScore;
	
	
	#region Messages
	void Awake ()
	{
		aus = GetComponent<AudioSource>();
		lastScore = 0;
	}
	
	void OnEnable ()
	{
		GoalDetermine.EventFinishShoot += Goal;
	}
	
	void OnDisable ()
	{
		GoalDetermine.EventFinishShoot -= Goal;
	}
	#endregion
	
	void Goal(bool isGoal, Area area)
	{
		PlaySound(isGoal || GameManager.currentScore > lastScore ? clipGood : clipEvil);
		lastScore = GameManager.currentScore;
	}
	
	void PlaySound(AudioClip clip)
	{
		aus.clip = clip;
		aus.Play();
	}
}
