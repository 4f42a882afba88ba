/*
 * Runs the in-level HUD and end screens for the level returned by LevelManager. Each frame it
 * shows the remaining shots and clock time, turning each red when low, while SetScore fills the
 * star progress bars. When GameManager raises OnFinish, it waits 1.2 seconds and then shows the
 * win panel, a one-time rewarded-ad offer or the lose panel, pausing play by nearly zeroing
 * Time.timeScale. Button handlers pause, resume, or reload a scene with time restored to normal.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class HudSetter : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives the scene; Awake clears it for each new level.
    /// </summary>
    public static  bool finish = false;

    [Header("HUD")]
    public GameObject       loadingPanel = null;
    public GameObject       timeLabel   = null;
    public GameObject       shootsLabel = null;
    public GameObject       extraRewardPanel = null;

    public List<Image>      starsProgress               = null;

    private Image           timeImage   = null;
    private Image           shootsImage = null;

    public  Text            shoots      = null;
    public  Text            time        = null;
    public  Text            score       = null;

    private LevelInfo       currentLevel= null;
    public ClockInGame 		clock       = null;

    [Header("Pause")]
    public GameObject       pausePanel      = null;

    [Header("Complete")]
    public GameObject              winPanel        = null;
    public List<Toggle>            starsWin        = null;
    public List<GameObject>        targetsWin      = null;
    public Text                    rewardSC        = null;
    public Text                    rewardHC        = null;
    public Text                    rewardTickets   = null;

    [Header("Failed")]
    public GameObject               losePanel       = null;
    public List<Toggle>             starsLose       = null;
    public List<GameObject>         targetsLose     = null;

    public          Button          liveButton      = null;

    /// <summary>
    /// Set once the extra-reward panel has been shown, so a later finish in the same scene goes
    /// straight to the lose panel.
    /// </summary>
    private         bool            extra = false;

    #region Messages
	void Awake ()
	{
        finish = false;
        currentLevel    = LevelManager.GetCurrentLevel();
        // Each counter label shows only when the level sets a positive limit and is not unlimited.
        timeLabel.SetActive(currentLevel.secs > 0 && !currentLevel.unlimited);
        shootsLabel.SetActive(currentLevel.shoots > 0 && !currentLevel.unlimited);
        
        timeImage       = timeLabel.GetComponent<Image>();
        shootsImage     = shootsLabel.GetComponent<Image>();
	}
	
    void Start()
    {
        SetScore();
    }

	void OnEnable()
    {
        GameManager.OnFinish += WaitFinish;
    }

    void OnDisable()
    {
        GameManager.OnFinish -= WaitFinish;
    }

    void Update()
    {
        if (!currentLevel.unlimited)
        {
            shoots.text         = GameManager.currentShoots.ToString();
            time.text           = clock.GetCurrentTime();

            // This method only ever switches to red; it never restores the normal sprite or
            // colour.
            if (clock.timeLeft.TotalSeconds <= 10)
            {
                timeImage.sprite    = Resources.Load<Sprite>("UIReferences/tiempo-rojo");
                time.color          = Color.red;
            }

            if (GameManager.currentShoots <= 3)
            {
                shootsImage.sprite  = Resources.Load<Sprite>("UIReferences/balones-rojo");
                shoots.color        = Color.red;
            }
        }
    }

    public void SetScore()
    {
        score.text = GameManager.currentScore.ToString();

        if (!GameManager.currentLevel.unlimited)
        {
            for (int i = 0; i < starsProgress.Count; i++)
            {
                float progress = 0;

                // Star 0 fills from zero to the first threshold, and stars 1 and 2 from the
                // previous threshold to their own. With thresholds 100, 250, 500 and score 180:
                // star 0 gets 1.8, clamped to 1; star 1 gets 80/150, about 0.53; star 2 gets
                // -70/250, a negative value that is not clamped below here. Any index past 2 keeps
                // 0.
                switch (i)
                {
                    case 0:
                        progress = (float)GameManager.currentScore / currentLevel.starLevels[i];
                        break;
                    case 1:
                    case 2:
                        progress = (float)(GameManager.currentScore - currentLevel.starLevels[i-1]) / (currentLevel.starLevels[i] - currentLevel.starLevels[i-1]);
                        break;
                }

                if (progress > 1)
                {
                    progress = 1;
                }

                starsProgress[i].fillAmount = progress;
            }
        }
        else
        {
            for (int i = 0; i < starsProgress.Count; i++)
            {
                starsProgress[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    private void WaitFinish()
    {
        finish = true;
        // Invoke runs on scaled time, so the delay lengthens if timeScale is lowered before it
        // fires.
        Invoke("Finish", 1.2f);
    }

    private void Finish()
    {
        if (currentLevel.unlimited)
        {
            return;
        }

        if (GameManager.currentScore >= currentLevel.scoreTarget)
        {
			ShowWin();
        }
        else if(Adman.instance.CheckRewardedAdIsReady() && !extra && !currentLevel.levelId.Contains("Event"))
        {
            // Offered only when a rewarded ad is ready, the panel has not been shown yet and the
            // level id does not contain Event; this branch does not change the time scale.
            extra = true;
            extraRewardPanel.SetActive(true);
        }
        else
        {
            ShowLose();
        }
    }

    #region GUI
    private void ShowWin()
	{
        if (currentLevel.unlimited)
        {
            return;
        }

        // A tiny scale rather than zero slows play almost to a stop; Menu, Restart and Return set
        // it back to 1.
        Time.timeScale = 0.00001f;
        winPanel.SetActive(true);
		
        // A star counts for each threshold the score reaches; with thresholds 100, 250, 500 and
        // score 300 that is 2.
        int stars = 0;
        for (int i = 0; i < starsWin.Count; i++)
        {
            if (GameManager.currentScore >= currentLevel.starLevels[i])
            {
                stars++;
            }

            starsWin[i].isOn = GameManager.currentScore >= currentLevel.starLevels[i];

            targetsWin[i].SetActive(true);
            targetsWin[i].GetComponentInChildren<Text>().text 	= SentencesReader.instance.Translation(42).Replace("#VAR#", currentLevel.starLevels[i].ToString());
            targetsWin[i].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/" + (GameManager.currentScore >= currentLevel.starLevels[i] ? "check" : "noCheck"));
        }

        int factor = currentLevel.softCoins;
        // The boots multiplier applies only above 1: 100 soft coins with a factor of 1.5 become
        // 150.
        if (GameManager.currentBoots.coinsFactor > 1)
        {
            factor = System.Convert.ToInt32(factor * GameManager.currentBoots.coinsFactor);
        }

		// Rewards show their amounts only when the level's starAmount is zero or less, and 0
		// otherwise; each reward row is hidden when the level's base amount for it is zero.
		rewardSC.text 	     = currentLevel.starAmount <= 0 ? factor.ToString() : "0";
		rewardHC.text 	     = currentLevel.starAmount <= 0 ? currentLevel.hardCoins.ToString() : "0";
		rewardTickets.text 	 = currentLevel.starAmount <= 0 ? currentLevel.tickets.ToString() : "0";

		rewardSC.transform.parent.gameObject.SetActive(currentLevel.softCoins > 0);
		rewardHC.transform.parent.gameObject.SetActive(currentLevel.hardCoins > 0);
        rewardTickets.transform.parent.gameObject.SetActive(currentLevel.tickets > 0);

        // Stores the level result with the star count computed above.
        currentLevel.CompleteLevel(stars);

        GameServicesManager.instance.SubmitScore("rank", GameManager.currentScore);
        AnalyticsManager.instance.SendEvent(currentLevel.levelId, "Completed " + stars + " stars", string.Empty, -1);
        AnalyticsManager.instance.SendEvent("Global Levels", "Completed "+ stars +" stars", string.Empty, -1);
    }

    public void ShowLose()
    {
        if (currentLevel.unlimited)
        {
            return;
        }

        Time.timeScale = 0.00001f;
        losePanel.SetActive(true);

        for (int i = 0; i < starsLose.Count; i++)
        {
            // The lose panel marks each threshold the score reached, though the analytics below
            // always report 0 stars.
            starsLose[i].isOn 		= GameManager.currentScore >= currentLevel.starLevels[i];

            targetsLose[i].SetActive(true);
            targetsLose[i].GetComponentInChildren<Text>().text 	= SentencesReader.instance.Translation(42).Replace("#VAR#", currentLevel.starLevels[i].ToString());
            targetsLose[i].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/" + (GameManager.currentScore >= currentLevel.starLevels[i] ? "check" : "noCheck"));
        }

        AnalyticsManager.instance.SendEvent(currentLevel.levelId, "Failed 0 stars", string.Empty, -1);
        AnalyticsManager.instance.SendEvent("Global Levels", "Failed 0 stars", string.Empty, -1);
    }
    #endregion

    #region BUTTONS
    public void Pause()
    {
        pausePanel.SetActive(true);
        Time.timeScale = 0.00001f;
    }

    public void Return()
    {
        pausePanel.SetActive(false);
        Time.timeScale = 1f;
    }

    public void Menu()
    {
        // Time.timeScale is global and survives a scene load, so it is reset before loading the
        // next scene.
        Time.timeScale = 1f;
        loadingPanel.SetActive(true);
        SceneManager.LoadScene("Map");
    }

    public void Restart()
    {
        Time.timeScale = 1f;
        loadingPanel.SetActive(true);
        SceneManager.LoadScene("GamePlay");
    }
    #endregion
}
