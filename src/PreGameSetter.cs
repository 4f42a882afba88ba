/*
 * Fills and opens the pre-level panel when another component invokes the static OpenPreGame
 * delegate with a level, which also becomes LevelManager.currentLevel. The panel shows the level
 * name, one target line per star threshold, the rewards and the stars earned. Rewards are hidden
 * once the level has at least one star. PlayButton spends a life unless fullLives24 is set, then
 * loads GamePlay. The rewarded-video path sets a flag before showing the ad, so only a reward
 * requested here grants GameManager.extra and starts the level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class PreGameSetter : MonoBehaviour
{
    [Header("UI References")]
    public GameObject loadingPanel;
    public GameObject panel;
    public Text levelName;
    public List<Toggle> stars;
    public Text targets;
    public Text rewardSC;
    public Text rewardHC;
    public Text rewardTickets;
    public Text rewardMsg;
    public GameObject videoRewardButton;
    public GameObject obtained;

    private bool isActive;
    //EVENTS
    public delegate void DelegateHandlerLevel(LevelInfo level);
    /// <summary>
    /// Callers such as ScrollSetter invoke this directly, so an enabled PreGameSetter must be
    /// subscribed for the call to have a target.
    /// </summary>
    public static DelegateHandlerLevel OpenPreGame;

    private void Start()
    {
        GameManager.extra = false;
    }

    void OnEnable()
    {
        OpenPreGame += SetSkin;
        Adman.OnGetReward += GetReward;
    }

    void OnDisable()
    {
        OpenPreGame -= SetSkin;
        Adman.OnGetReward -= GetReward;
    }

    //PRIVATE METHODS
    private void SetSkin(LevelInfo level)
    {
        LevelManager.currentLevel = level;

        if(level.levelId.Contains("Level"))
            levelName.text = SentencesReader.instance.Translation(40) + " " + (System.Convert.ToInt32(level.levelId.Replace("Level", string.Empty)) + 1);
        else if(level.levelId.Contains("Event"))
            levelName.text = SentencesReader.instance.Translation(41);

        targets.text = string.Empty;

        // Builds one dash-prefixed line per star threshold, with newlines only between lines, so
        // two thresholds give two lines and no trailing break.
        for (int i = 0; i < level.starLevels.Count; i++)
        {
            targets.text += "-" + SentencesReader.instance.Translation(42).Replace("#VAR#", level.starLevels[i].ToString());
            if (i < level.starLevels.Count - 1)
                targets.text += "\n";
        }

        rewardSC.text = level.softCoins.ToString();
        rewardHC.text = level.hardCoins.ToString();
        rewardTickets.text = level.tickets.ToString();

        // Each reward's parent holder is hidden when that reward is zero.
        rewardSC.transform.parent.gameObject.SetActive(level.softCoins > 0);
        rewardHC.transform.parent.gameObject.SetActive(level.hardCoins > 0);
        rewardTickets.transform.parent.gameObject.SetActive(level.tickets > 0);

        SetStars(level.starAmount);

        string msg = SentencesReader.instance.Translation(43).Replace("#VAR#", level.secs.ToString());
        string msg2 = SentencesReader.instance.Translation(44).Replace("#VAR#", level.shoots.ToString());

        // The reward message and the video button start hidden every time the panel opens.
        rewardMsg.gameObject.SetActive(false);
        videoRewardButton.SetActive(false);

        obtained.SetActive(level.starAmount >= 1);
        // A level that already has any stars hides all three reward holders, overriding the
        // per-reward visibility set above, and shows the obtained marker instead.
        if (level.starAmount >= 1)
        {
            rewardSC.transform.parent.gameObject.SetActive(false);
            rewardHC.transform.parent.gameObject.SetActive(false);
            rewardTickets.transform.parent.gameObject.SetActive(false);
        }

        panel.SetActive(true);
    }

    private void SetStars(int starAmount)
    {
        for (int i = 0; i < stars.Count; i++)
        {
            stars[i].isOn = i < starAmount;
        }
    }

    //PUBLIC METHODS
    public void PlayButton()
    {
        loadingPanel.SetActive(true);
        LevelManager.currentLevel.CloseEvents();
        LevelManager.currentLevel.played = true;

        // With the 24-hour full-lives flag set, no life is spent. Otherwise lives drop by one
        // before the scene loads.
        if (!ShopManager.fullLives24)
            GuiManager.lives--;

        SceneManager.LoadScene("GamePlay");
        AnalyticsManager.instance.SendEvent("Play", LevelManager.currentLevel.levelId, string.Empty);
    }

    public void PlayVideoReward()
    {
        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            MsgManager.SendMsg(SentencesReader.instance.Translation(33));
            return;
        }

        // Adman.OnGetReward reaches every subscriber, so this flag marks that the ad was requested
        // by this panel. GetReward ignores any reward raised while it is false.
        isActive = true;
        Adman.instance.ShowRewardedAd();
        AnalyticsManager.instance.SendEvent(LevelManager.currentLevel.levelId, "Video Reward Extra on Start" + (LevelManager.currentLevel.secs > 0 ? "time" : "shoots"), string.Empty);
        AnalyticsManager.instance.SendEvent("Global Levels", "Video Reward Extra on Start" + (LevelManager.currentLevel.secs > 0 ? "time" : "shoots"), string.Empty);
    }

    private void GetReward()
    {
        if (!isActive)
            return;
        isActive = false;
        // Set before PlayButton so GamePlay sees the bonus. Start clears it whenever this
        // component starts.
        GameManager.extra = true;
        PlayButton();
    }
}
