using UnityEngine;
using UnityEngine.UI;

public class ExtraVideoRewardInGame : MonoBehaviour {


    [Header("UI References")]
    public Text currentAmountText;
    public Image currentLabel;
    public Text extraAmountText, extraTypeText;
    public Text infoText;
    public Button rewardButton, cancelButton;

    public GameObject inGamePanel;
    public GameManager gm;
    public ClockInGame clock;

    bool active;

    void Awake () {
        rewardButton.onClick.AddListener(ShowVideoReward);
        cancelButton.onClick.AddListener(DisablePanel);
    }

    void OnEnable () {
        // Subscribed first: on levels that skip the offer ActivePanel hides the panel at once, and
        // OnDisable then takes the handler off again.
        Adman.OnGetReward += GetReward;
        ActivePanel();
    }

    void OnDisable()
    {
        Adman.OnGetReward -= GetReward;
    }

    void DisableClock(){
        clock.enabled = false;
    }

    void ActivePanel () {
        inGamePanel.SetActive(false);
        // The clock is stopped half a second after the panel opens; DisablePanel cancels this if
        // the panel closes sooner, also when SetSkin closes it at once.
        Invoke("DisableClock",0.5f);
        SetSkin();
    }

    void DisablePanel(){
        CancelInvoke();
        // Re-running GameManager.Awake restarts the clock and resets shots and score, adding the
        // bonus if extra is set; the bonus is then spent.
        gm.Awake();
        GameManager.extra = false;
        gameObject.SetActive(false);
        inGamePanel.SetActive(true);
    }

    public void ShowVideoReward () {
        // Analytics are sent before the readiness check, so they are logged even when no ad is
        // shown.
        AnalyticsManager.instance.SendEvent("Monetization","VR Extra Start",LevelManager.currentLevel.secs > 0 ? "time" : "shots");
        AnalyticsManager.instance.SendEvent(LevelManager.currentLevel.levelId,"Video Reward Extra on Start"+(LevelManager.currentLevel.secs > 0 ? "time" : "shoots"));
        AnalyticsManager.instance.SendEvent("Global Levels","Video Reward Extra on Start"+(LevelManager.currentLevel.secs > 0 ? "time" : "shoots"));

         if (!Adman.instance.CheckRewardedAdIsReady())
        {
            return;
        }

        // active marks that this panel asked for the ad, so GetReward ignores rewards from ads
        // started elsewhere on the shared event.
        active = true;
        Adman.instance.ShowRewardedAd();
	}

    void GetReward()
    {

        if (!active)
        {
            return;
        }
        active = false; 
        // extra must be set before DisablePanel, because GameManager.Awake reads it to add 3 shots
        // or 10 seconds and DisablePanel then clears it.
        GameManager.extra = true;
        DisablePanel();
    }

    void SetSkin(){
        var level = LevelManager.GetCurrentLevel();
        
        // Unlimited levels and Level000 skip the offer and start at once.
        if(level.unlimited || level.levelId == "Level000")
        {
            DisablePanel();
            return;
        }

        var secs = new System.TimeSpan(0,0,level.secs);
        // Seconds are zero-padded: 90 shows "1:30" and 65 shows "1:05".
        currentAmountText.text = (level.shoots > 0) ? level.shoots.ToString() : (secs.Minutes + ":" + secs.Seconds.ToString("00")).ToString();
        extraAmountText.text = (level.shoots > 0) ? "3" : "10";
        extraTypeText.text = (level.shoots > 0) ? "SHOTS" : "TIME";
        infoText.text = SentencesReader.instance.Translation((level.shoots > 0) ? 103 : 104);

        // The sprite must exist under a Resources/UIReferences folder to load.
        currentLabel.sprite = Resources.Load<Sprite>("UIReferences/"+((level.shoots > 0) ? "balones-rojo" : "tiempo-rojo"));
        
    }
}
