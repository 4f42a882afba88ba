/*
 * Runs a button that plays a rewarded ad for a life. On enable it hides itself unless an ad is
 * ready. A click logs three analytics events, and each reward Adman reports adds one to
 * GuiManager.lives.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivesReward : MonoBehaviour {

    Button button;

	void Awake () {
        button = GetComponent<Button>();
        button.onClick.AddListener(ShowAd);
	}

    void OnEnable()
    {
        Adman.OnGetReward += GetReward;
        gameObject.SetActive(Adman.instance.CheckRewardedAdIsReady());
    }

    void OnDisable()
    {
        Adman.OnGetReward -= GetReward;
    }

    void GetReward()
    {
        GuiManager.lives++;
    }


    void ShowAd () {
        Adman.instance.ShowRewardedAd();
        AnalyticsManager.instance.SendEvent("Monetization","VR More Energy Lose");
        AnalyticsManager.instance.SendEvent(GameManager.currentLevel.levelId,"Video Reward Lose Level More Lives");
        AnalyticsManager.instance.SendEvent("Global Levels","Video Reward Lose Level More Lives");
	}
}
