/*
 * Fires OnTimeEnd time seconds after the chosen lifecycle point: Awake, OnEnable or Start.
 * CastTimeEvent can also start the timer directly, and each call runs its own timer.
 */
using UnityEngine;
using System.Collections;

public class TimeEvent : MonoBehaviour
{
	public	enum	magicMethods	{Awake,Enable,Start}
	
	public	float time = 0;
	public	magicMethods invokeAt = magicMethods.Awake;
	
	[System.Serializable]
	public	class	EventHandler : 	UnityEngine.Events.UnityEvent{}
	
	public		EventHandler	OnTimeEnd;

	void OnEnable()
	{
		// With Enable, every re-enable starts another timer.
		if(invokeAt == magicMethods.Enable)
			CastTimeEvent();
	}//end OnEN

	void Awake()
	{
		if(invokeAt == magicMethods.Awake)
			CastTimeEvent();
	}//end Awake

	
	void Start()
	{
		if(invokeAt == magicMethods.Start)
			CastTimeEvent();
	}//end check
	
	IEnumerator	WaitTime()
	{
		yield return new WaitForSeconds(time);

		OnTimeEnd.Invoke();
	}
	
	public void CastTimeEvent()
	{
		StartCoroutine(WaitTime());
	}
}//end class
