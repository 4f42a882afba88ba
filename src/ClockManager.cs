using UnityEngine;

using System;

/// <summary>
/// Countdown of hours, mins and secs on the wall clock. The start time is saved under saveKey, so a
/// wait goes on while the game is closed. OnFinishWait fires once per start when the time runs out.
/// </summary>
public class ClockManager : MonoBehaviour
{
    public delegate void EventHandler();
    public event EventHandler OnFinishWait;

    public string saveKey;
    public int hours;
    public int mins;
    public int secs;

    private DateTime startTime;
    private bool notified = false;

    void OnEnable()
    {
        // Read on every enable: the wait may have been restarted in another scene or a past run.
        // Without a saved start the wait counts from now.
        string saved = SerializationManager.ReadFileString(saveKey);
        startTime = saved == string.Empty ? DateTime.Now : new DateTime(Convert.ToInt64(saved));
        notified = false;
    }

    void Update()
    {
        if (!notified && TimeLeft() == TimeSpan.Zero)
        {
            notified = true;
            if (OnFinishWait != null)
            {
                OnFinishWait();
            }
        }
    }

    private TimeSpan TimeLeft()
    {
        TimeSpan totalTime = new TimeSpan(hours, mins, secs);
        // Whole seconds past, so the display changes once a second.
        TimeSpan past = TimeSpan.FromSeconds(Math.Floor((DateTime.Now - startTime).TotalSeconds));

        return past >= totalTime ? TimeSpan.Zero : totalTime - past;
    }

    /// <summary>
    /// Zero-padded mm:ss, for example 01:05. Its caller asks for this clock form (textResult
    /// false); the text form is not needed.
    /// </summary>
    public string GetCurrentTime(bool textResult = false)
    {
        TimeSpan timer = TimeLeft();
        return timer.Minutes.ToString("00") + ":" + timer.Seconds.ToString("00");
    }

    /// <summary>
    /// Starts the wait again from now and saves the start.
    /// </summary>
    public void RestartTime()
    {
        startTime = DateTime.Now;
        SerializationManager.SaveFile(saveKey, startTime.Ticks.ToString());
        notified = false;
    }
}
