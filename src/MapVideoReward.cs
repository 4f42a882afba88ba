/*
 * Offers a map button that plays a rewarded ad and then grants two lives or two hard coins. A
 * click stores this object's name in the static currentReward and shows the ad. Every enabled
 * instance hears Adman.OnGetReward, but only the one whose name matches pays out; it then clears
 * the name, adds itself to the static showedRewards list and destroys itself. On Start, an
 * instance destroys itself if the player lacks requiredStars or its name is already in that list,
 * so each name pays at most once while the list lives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapVideoReward : MonoBehaviour
{

    public enum rewards { lives, hardCoins }

    public rewards reward = rewards.lives;
    public int requiredStars = 0;

    /// <summary>
    /// Shared by all instances so the reward handler can tell which button started the ad; empty
    /// means no ad is pending.
    /// </summary>
    public static string currentReward = string.Empty;
    public static List<string> showedRewards;

    Button button;

    void Awake()
    {
        button = GetComponentInChildren<Button>();
        button.onClick.AddListener(ActionButton);
    }

    void Start()
    {
        CheckCanShow();
    }

    void OnEnable()
    {
        SetSkin();
        Adman.OnGetReward += GetReward;
    }

    void OnDisable()
    {
        Adman.OnGetReward -= GetReward;
    }

    void GetReward()
    {
        // All instances receive the same event, so this name check keeps the other buttons from
        // paying too.
        if (currentReward != this.name)
            return;

        switch (reward)
        {
            case rewards.lives:
                GuiManager.lives += 2;
                break;
            case rewards.hardCoins:
                GuiManager.hardCoins += 2;
                break;
        }
        currentReward = string.Empty;
        AddToList();
    }

    void ActionButton()
    {
        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            MsgManager.SendMsg(SentencesReader.instance.Translation(33));
            return;
        }

        // Set before the ad starts, so the name is in place when the reward event arrives.
        currentReward = this.name;
        Adman.instance.ShowRewardedAd();

        AnalyticsManager.instance.SendEvent("Video Reward in Map", reward.ToString());
        AnalyticsManager.instance.SendEvent("Monetization", "VR Map", reward.ToString());
    }

    void AddToList()
    {
        showedRewards.Add(this.name);
        Destroy(this.gameObject);
    }

    void CheckCanShow()
    {
        // The list is created on the first Start, so GetReward and AddToList rely on some instance
        // having run Start first.
        if (showedRewards == null)
            showedRewards = new List<string>();

        if (StarsSetter.stars < requiredStars)
        {
            Destroy(this.gameObject);
            return;
        }

        bool already = false;

        foreach (string s in showedRewards)
        {
            if (s == this.name)
            {
                already = true;
                break;
            }
        }

        if (!already)
            return;

        Destroy(this.gameObject);
    }

    void SetSkin()
    {
        // SetSkin runs in OnEnable, before Start and before any reward, so a lives button turns
        // into a hard-coins button for both its sprite and its payout.
        if (ShopManager.fullLives24)
            reward = rewards.hardCoins;

        button.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/" + (reward == rewards.lives ? "videoRewardLives" : "videoRewardHardCoins"));
    }
}
