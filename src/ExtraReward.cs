/*
 * Runs a pause panel shown on losing a level, which offers a rewarded ad for more shots or more
 * time. Enabling the panel slows time almost to a stop and fills the texts. The reward button
 * starts the ad and logs three analytics events. When Adman raises OnGetReward, the level resumes
 * with a restarted clock or extra shots, time runs at normal speed again and a reset is invoked.
 * Continue shows the lose screen instead, and both paths hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtraReward : MonoBehaviour
{
    public Text title;
    public Text extraAmountText, extraTypeText;
    public Text msg;
    public Button rewardButton;
    public Button continueButton;
    public HudSetter hud;
    public GameManager gm;
    public int extraShots = 5, extraTime = 30;

    void Awake()
    {
        rewardButton.onClick.AddListener(RewardVideo);
        continueButton.onClick.AddListener(Continue);
    }

    void OnEnable()
    {
        // OnGetReward is where timeScale goes back to 1.
        Time.timeScale = 0.00001f;
        SetText();
        Adman.OnGetReward += OnGetReward;
    }

    void OnDisable()
    {
        Adman.OnGetReward -= OnGetReward;
    }

    private void SetText()
    {
        var level = LevelManager.GetCurrentLevel();
        title.text = SentencesReader.instance.Translation((GameManager.currentLevel.secs > 0) ? 57 : 58);
        extraAmountText.text = (level.shoots > 0) ? "5" : "30";
        extraTypeText.text = (level.shoots > 0) ? "SHOTS" : "TIME";
        msg.text = SentencesReader.instance.Translation((level.shoots > 0) ? 103 : 104);
    }

    private void RewardVideo()
    {
        Adman.instance.ShowRewardedAd();

        AnalyticsManager.instance.SendEvent("Monetization", "VR Extra Lose", (LevelManager.currentLevel.secs > 0) ? "time" : "shots");
        AnalyticsManager.instance.SendEvent(GameManager.currentLevel.levelId, "Video Reward Extra on Lose" + ((LevelManager.currentLevel.secs > 0) ? "time" : "shoots"));
        AnalyticsManager.instance.SendEvent("Global Levels", "Video Reward Extra on Lose" + ((LevelManager.currentLevel.secs > 0) ? "time" : "shoots"));
    }

    private void Continue()
    {
        hud.ShowLose();
        gameObject.SetActive(false);
    }

    void OnGetReward()
    {
        if(LevelManager.currentLevel.secs > 0)
        {
            // A timed level gets a fresh clock of extraTime seconds, replacing what was left
            // rather than adding to it. totalTime is rebuilt before RestartTime, in the same order
            // as GameManager.Awake.
            gm.clock.secs = extraTime;
            gm.clock.enabled = true;
            gm.clock.totalTime = new System.TimeSpan(0, 0, gm.clock.secs);
            gm.clock.RestartTime();

        }
        else
        {
            // This goes through the currentShoots setter, so its story and finish checks run on
            // the new count.
            GameManager.currentShoots += extraShots;
        }

        HudSetter.finish = false;

        Time.timeScale = 1;

        AutoResetAfterShootFinish.DoReset.Invoke();

        gameObject.SetActive(false);
    }
}
