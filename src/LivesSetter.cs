/*
 * Shows the lives count on a Text and runs the ClockManager on the same object as a refill timer
 * while lives are at zero. Each lives change repaints the label and decides whether the clock
 * should run. When the clock's wait finishes, lives are set back to the maximum. A persisted flag
 * stops the timer from restarting on every repaint, so re-enabling or repeated change events do
 * not reset a countdown that has already started.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivesSetter : MonoBehaviour
{
    /// <summary>
    /// Persisted rather than kept in a plain field, so the started state outlives this component.
    /// It becomes true at the first zero-lives refresh and false at the next refresh with lives
    /// above zero.
    /// </summary>
    private bool clockIsEnabled
    {
        get
        {
            return SerializationManager.ReadFileBool("clockIsEnabled", false);
        }
        set
        {
            SerializationManager.SaveFile("clockIsEnabled", value);
        }
    }

    private Text myText;
    private ClockManager clock;

    private void Awake()
    {
        myText = GetComponent<Text>();
        clock = GetComponent<ClockManager>();
    }

    private void OnEnable()
    {
        SetValue();

        GuiManager.OnChangeLives += SetValue;
        clock.OnFinishWait += RestoreLives;
    }

    private void OnDisable()
    {
        GuiManager.OnChangeLives -= SetValue;
        clock.OnFinishWait -= RestoreLives;
    }

    //PRIVATE METHODS

    private void SetValue()
    {
        SetClock();

        // Any count at or above maxLives shows FULL, e.g. 6 with a maximum of 5.
        myText.text = GuiManager.lives >= GuiManager.maxLives ? "FULL" : GuiManager.lives.ToString();
    }

    private void RestoreLives()
    {
        GuiManager.lives = GuiManager.maxLives;
    }

    private void SetClock()
    {
        if (GuiManager.lives <= 0)
        {
            clock.enabled = true;
            RestartClock();
        }
        else
        {
            clock.enabled = false;
            clockIsEnabled = false;
        }
    }

    private void RestartClock()
    {
        if (clockIsEnabled)
            return;

        clock.RestartTime();
        clockIsEnabled = true;
    }

    private void Update()
    {
        // While lives are at zero, the label shows the clock's remaining time every frame instead
        // of the number. The next SetValue call overwrites it once lives rise.
        if (GuiManager.lives <= 0)
            myText.text = clock.GetCurrentTime(false);        
    }
}
