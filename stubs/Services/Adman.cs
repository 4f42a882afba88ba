// Stand-in for the ad service: rewarded ads (watched at once when ready) and interstitials, logged.
using UnityEngine;

public class Adman
{
    public static readonly Adman instance = new Adman();

    /// <summary>
    /// A rewarded ad is ready unless a test says none is.
    /// </summary>
    public static bool rewardedAdReady = true;

    public static event System.Action OnGetReward;

    public bool CheckRewardedAdIsReady()
    {
        return rewardedAdReady;
    }

    /// <summary>
    /// The ad is watched to the end at once: OnGetReward is raised before this returns.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (!rewardedAdReady)
        {
            Debug.Log("Adman: rewarded ad asked, none ready");
            return;
        }

        Debug.Log("Adman: rewarded ad watched");
        if (OnGetReward != null)
            OnGetReward();
    }

    public void ShowInterstitial(AdmanReader.networks network, bool ignoreWait)
    {
        Debug.Log("Adman: interstitial " + network + (ignoreWait ? " (ignore wait)" : string.Empty));
    }
}
