/*
 * Counts down from a total time built in Awake from the hours, minutes and seconds fields,
 * measured from savedTime. Update recomputes timeLeft every frame and raises OnFinishWait once
 * when elapsed time exceeds the total. Assigning savedTime, as RestartTime does, restarts the
 * count and rearms the event. The two bool fields act as one-shot triggers that Update clears.
 */
using UnityEngine;

using System;

public class ClockInGame : MonoBehaviour 
{
	public 	delegate 		void 		EventHandler ();
	public event 			EventHandler OnFinishWait;

	private int hours;
	public int mins;
	public int secs;

	public bool getCurrentTime;
	public bool restartTime;

	private 		float 		savedTimeR;

	public TimeSpan totalTime;
	public TimeSpan timeLeft;

    private         bool        notified = false;

	public float savedTime{
		get{return savedTimeR;}
		set{savedTimeR = value;notified = false;}
	}

	public void NotifyFinishWait()
	{
		if (OnFinishWait != null) 
		{
			OnFinishWait();
		}
	}

	void Awake () 
	{
		totalTime = new TimeSpan(hours, mins, secs);

		savedTime = Time.time;
	}

	void Update () 
	{
		if (getCurrentTime) 
		{
			getCurrentTime = false;
			Debug.Log(GetCurrentTime(true));
		}
		
		if (restartTime) 
		{
			restartTime = false;
			RestartTime();
		}

		var pastTime = Time.time - savedTime;
		// Convert.ToInt32 rounds to the nearest second, with halves to even: 2.5 s gives 2 and 3.5
		// s gives 4.
		TimeSpan past = new TimeSpan (0, 0, Convert.ToInt32 (pastTime));

		if (past > totalTime) 
		{
			timeLeft = TimeSpan.Zero;

            if (!notified)
            {
                NotifyFinishWait();
                notified = true;
            }
		} 
		else 
		{
			timeLeft = totalTime.Subtract(past);
		}
	}

	public string GetCurrentTime(bool textResult = false)
	{
		string result = string.Empty;
		TimeSpan timer = new TimeSpan (timeLeft.Days, timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);

		if (textResult) 
		{
			result += (timer.Minutes > 0 ? timer.Minutes + "mins " : string.Empty);
			result += (timer.Seconds > 0 ? timer.Seconds + "secs " : "0 secs");
		} 
		else 
		{
			// Hours are dropped and parts are zero-padded: 5m 7s shows as 05:07, and 1h 2m 3s as
			// 02:03.
			string minutes = timer.Minutes.ToString().Length < 2 ? "0" + timer.Minutes.ToString() : timer.Minutes.ToString();
			string seconds = timer.Seconds.ToString().Length < 2 ? "0" + timer.Seconds.ToString() : timer.Seconds.ToString();

			result = minutes + ":" + seconds;
		}
		return result;
	}
	
	public void RestartTime()
	{
		savedTime = Time.time;
	}
}
