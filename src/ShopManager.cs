/*
 * Runs the in-game shop: spending coins or hard coins on lives, coins and tickets, granting
 * rewarded-video bonuses and confirming finished store purchases. Each video button records the
 * requested reward in id and shows an ad. GetVideoReward pays that reward when Adman raises
 * OnGetReward, then clears id. Ticket prices grow with a persisted purchase count, and changing
 * the count refreshes TicketsPriceSetter labels. Buying lives with hard coins sets a persisted
 * 24-hour flag and restarts the ClockManager, whose finish event clears the flag.
 */
using UnityEngine;
using EasyMobile;
using System;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using DG.Tweening;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Persisted. While true, EndFullLives24 leaves fullLives24 set.
    /// </summary>
    public static bool fullLives4ever
    {
        get
        {
            return SerializationManager.ReadFileBool("fullLives4ever", false);
        }
        set
        {
            SerializationManager.SaveFile("fullLives4ever", value);
        }
    }
    /// <summary>
    /// Persisted. While true, PreGameSetter starts levels without spending a life.
    /// </summary>
    public static bool fullLives24
    {
        get
        {
            return SerializationManager.ReadFileBool("fullLives24", false);
        }
        set
        {
            SerializationManager.SaveFile("fullLives24", value);
        }
    }

    /// <summary>
    /// Base ticket prices plus per-purchase increments. TicketsPriceSetter uses the same values, so
    /// the shown and charged prices match.
    /// </summary>
    public static readonly int ticketsPriceInCoins = 2000;
    public static readonly int ticketsPriceInHardCoins = 20;
    public static readonly int ticketsPriceInHardCoins2 = 35;
    public static readonly int ticketsPriceInCoinsFactor = 100;
    public static readonly int ticketsPriceInHardCoinsFactor = 50;

    private ClockManager clock;

    public GameObject livesPanel;
    public GameObject coinsPanel;
    public GameObject hardCoinsPanel;
    public GameObject ticketsPanel;
    private AudioSource aus;

    private void Awake()
    {
        aus = GetComponent<AudioSource>();

        clock = GetComponent<ClockManager>();
    }

    /// <summary>
    /// The pending video reward; empty means none, so a reward raised without a request grants
    /// nothing here.
    /// </summary>
    private string id = string.Empty;
    public void VideoRewardLives()
    {
        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            MsgManager.SendMsg(SentencesReader.instance.Translation(33));
            return;
        }

        id = "lives";
        Adman.instance.ShowRewardedAd();
        AnalyticsManager.instance.SendEvent("More Lives", "Video Reward 1 live", string.Empty);
        AnalyticsManager.instance.SendEvent("Monetization", "VR More Energy", string.Empty);
    }

    public void BuyLivesWithCoins()
    {
        // Too few coins opens the coins panel instead, and nothing is spent.
        if (GuiManager.coins < 7500)
        {
            PanelManager.ShowCoinsPanel.Invoke();
            return;
        }

        GuiManager.coins -= 7500;
        // Adds a full maxLives to the current count, while the message text always says 5.
        GuiManager.lives += GuiManager.maxLives;
        Msg(livesPanel, SentencesReader.instance.Translation(38).Replace("#VAR#", "5"));
        AnalyticsManager.instance.SendEvent("More Lives", "Buy 5 lives with 7500 coins", string.Empty);
    }

    public void BuyLivesWithHardCoins()
    {
        if (GuiManager.hardCoins < 80)
        {
            PanelManager.ShowHardCoinsPanel.Invoke();
            return;
        }

        GuiManager.hardCoins -= 80;
        GuiManager.lives += GuiManager.maxLives;
        // Besides adding the lives, this starts the 24-hour period. The flag stops play from
        // spending lives, and the clock restart begins the countdown that EndFullLives24 waits on.
        fullLives24 = true;
        clock.RestartTime();
        Msg(livesPanel, SentencesReader.instance.Translation(39).Replace("#VAR#", "5"));
        AnalyticsManager.instance.SendEvent("More Lives", "Buy 5 lives with 80 hardcoins 24h", string.Empty);
    }

    private void EndFullLives24()
    {
        // Only clears the timed flag; a permanent full-lives purchase keeps it set.
        if (!fullLives24)
            return;
        if (fullLives4ever)
            return;

        fullLives24 = false;
    }

    public void VideoRewardCoins()
    {
        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            MsgManager.SendMsg(SentencesReader.instance.Translation(33));
            return;
        }

        id = "coins";
        Adman.instance.ShowRewardedAd();
        AnalyticsManager.instance.SendEvent("More Coins", "Video Reward 100 Coins", string.Empty);
        AnalyticsManager.instance.SendEvent("Monetization", "VR More Coins", string.Empty);
    }

    public void BuyCoinsWithHardCoins()
    {
        if (GuiManager.hardCoins < 5)
        {
            PanelManager.ShowHardCoinsPanel.Invoke();
            return;
        }

        GuiManager.hardCoins -= 5;
        GuiManager.coins += 1000;
        Msg(coinsPanel, SentencesReader.instance.Translation(37).Replace("#VAR#", "1000"));
        AnalyticsManager.instance.SendEvent("More Coins", "Buy 1000 coins with 5 hardcoins", string.Empty);
    }

    public void VideoRewardHardCoins()
    {
        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            MsgManager.SendMsg(SentencesReader.instance.Translation(33));
            return;
        }

        id = "hardCoins";
        Adman.instance.ShowRewardedAd();
        AnalyticsManager.instance.SendEvent("More HardCoins", "Video Reward 1 hardcoin", string.Empty);
        AnalyticsManager.instance.SendEvent("Monetization", "VR More Hard Coins", string.Empty);
    }

    public static int ticketPurchaseCount
    {
        get
        {
            // Persisted. The setter invokes TicketsPriceSetter.SetPrice with no null check, so at
            // least one enabled TicketsPriceSetter must be subscribed.
            return SerializationManager.ReadFileInt("ticketPurchaseCount");
        }
        set
        {
            SerializationManager.SaveFile("ticketPurchaseCount", value);
            TicketsPriceSetter.SetPrice();
        }
    }

    public void VideoRewardTickets()
    {
        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            MsgManager.SendMsg(SentencesReader.instance.Translation(33));
            return;
        }

        id = "tickets";
        Adman.instance.ShowRewardedAd();
        AnalyticsManager.instance.SendEvent("More Tickets", "Video Reward 1 ticket", string.Empty);
        AnalyticsManager.instance.SendEvent("Monetization", "VR More Tickets", string.Empty);
    }

    public void BuyTicketsWithCoins()
    {
        // The price rises by 100 coins per earlier ticket purchase; with 3 purchases it is 2000 +
        // 3*100 = 2300.
        int calc = ticketsPriceInCoins + (ticketPurchaseCount * ticketsPriceInCoinsFactor);
        if (GuiManager.coins < calc)
        {
            PanelManager.ShowCoinsPanel.Invoke();
            return;
        }

        GuiManager.coins -= calc;

        RouletteManager.tickets += 1;
        // Incremented after paying, so the next purchase costs more. All three ticket offers share
        // this count.
        ticketPurchaseCount++;
        Msg(ticketsPanel, SentencesReader.instance.Translation(36).Replace("#VAR#", "1"));
        AnalyticsManager.instance.SendEvent("More Tickets", "Buy 1 ticket with " + calc + " coins", string.Empty);

    }

    public void BuyTicketsWithHardCoins()
    {
        // The hard-coin price is 20 + count*50, e.g. 20 + 2*50 = 120 for 5 tickets.
        int calc = ticketsPriceInHardCoins + (ticketPurchaseCount * ticketsPriceInHardCoinsFactor);
        if (GuiManager.hardCoins < calc)
        {
            PanelManager.ShowHardCoinsPanel.Invoke();
            return;
        }

        GuiManager.hardCoins -= calc;

        RouletteManager.tickets += 5;
        ticketPurchaseCount++;
        Msg(ticketsPanel, SentencesReader.instance.Translation(36).Replace("#VAR#", "5"));
        AnalyticsManager.instance.SendEvent("More Tickets", "Buy 5 tickets with " + calc + " hardcoins", string.Empty);
    }

    public void BuyTicketsWithHardCoins2()
    {
        // Same step of 50 on a base of 35, for 10 tickets.
        int calc = ticketsPriceInHardCoins2 + (ticketPurchaseCount * ticketsPriceInHardCoinsFactor);
        if (GuiManager.hardCoins < calc)
        {
            PanelManager.ShowHardCoinsPanel.Invoke();
            return;
        }

        GuiManager.hardCoins -= calc;

        RouletteManager.tickets += 10;
        ticketPurchaseCount++;
        Msg(ticketsPanel, SentencesReader.instance.Translation(36).Replace("#VAR#", "10"));
        AnalyticsManager.instance.SendEvent("More Tickets", "Buy 10 tickets with " + calc + " hardcoins", string.Empty);

    }

    void OnEnable()
    {
        // Rewards and purchases are handled only while this shop is enabled.
        Adman.OnGetReward += GetVideoReward;
        InAppPurchaseManager.OnFinishedPurchase += GetProduct;

        // The ClockManager on this object ends the 24-hour period.
        clock.OnFinishWait += EndFullLives24;
    }

    void OnDisable()
    {
        Adman.OnGetReward -= GetVideoReward;
        InAppPurchaseManager.OnFinishedPurchase -= GetProduct;

        clock.OnFinishWait -= EndFullLives24;
    }

    //PRIVATE METHODS
    private void GetVideoReward()
    {
        // An unknown or empty id matches no case and grants nothing. id is cleared either way, so
        // one ad pays out once.
        switch (id)
        {
            case "tickets":
                RouletteManager.tickets++;
                Msg(ticketsPanel, SentencesReader.instance.Translation(36).Replace("#VAR#", "1"));
                break;
            case "lives":
                GuiManager.lives++;
                Msg(livesPanel, SentencesReader.instance.Translation(38).Replace("#VAR#", "1"));
                break;
            case "coins":
                GuiManager.coins += 100;
                Msg(coinsPanel, SentencesReader.instance.Translation(37).Replace("#VAR#", "100"));
                break;
            case "hardCoins":
                GuiManager.hardCoins++;
                Msg(hardCoinsPanel, SentencesReader.instance.Translation(35).Replace("#VAR#", "1"));
                break;
        }
        id = string.Empty;
    }

    /// <summary>
    /// Only posts a confirmation for known product ids and changes no balances. The id parameter
    /// hides the pending-video field.
    /// </summary>
    private void GetProduct(bool success, string id)
    {
        if (!success)
            return;

        switch (id)
        {
            case "soccergold1":
                Msg(hardCoinsPanel, SentencesReader.instance.Translation(35).Replace("#VAR#", "10"));
                break;
            case "soccergold2":
                Msg(hardCoinsPanel, SentencesReader.instance.Translation(35).Replace("#VAR#", "50"));
                break;
            case "soccergold3":
                Msg(hardCoinsPanel, SentencesReader.instance.Translation(35).Replace("#VAR#", "200"));
                break;
            case "tickets":
                Msg(ticketsPanel, SentencesReader.instance.Translation(36).Replace("#VAR#", "10"));
                break;
        }
    }

    private void Msg(GameObject panel, string msg)
    {
        // Closes the given purchase panel, then plays the AudioSource and posts the message.
        panel.SetActive(false);
        aus.Play();
        MsgManager.SendMsg(msg);
    }
}
