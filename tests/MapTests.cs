/*
 * Checks the map screen through the same Play harness: the wallet and its gain display, lives with
 * their refill clock and cap, level buttons and the pre-game panel, rewarded-video offers and shop
 * prices. SerializationManager, aliased as SM, is both tested directly and used to write clock
 * values, as tick counts in strings, so that a restart sees minutes or hours as already gone by.
 * Adman.rewardedAdReady chooses whether an ad is available, and
 * InAppPurchaseManager.AnswerPaidForTest answers a store purchase as paid. Get, Money and SetMoney
 * let the table-driven shop test pick coins or gold with a flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using SM = SerializationManager;

public class MapTests
{
    /// <summary>
    /// The exact text shown when a video is requested with no rewarded ad ready.
    /// </summary>
    const string NoVideo = "No video is available right now. Try again later.";

    static T Get<T>(string name) where T : Component
    {
        // Finds the active object by name and returns its component of type T.
        return GameHost.FindActive(name).GetComponent<T>();
    }

    static int Money(bool gold)
    {
        // Gold means hard coins; otherwise plain coins.
        return gold ? GuiManager.hardCoins : GuiManager.coins;
    }

    static void SetMoney(bool gold, int amount)
    {
        if (gold)
            GuiManager.hardCoins = amount;
        else
            GuiManager.coins = amount;
    }

    // Values earned in one run show in the next.
    [Fact]
    public void EarnedValuesShowAfterRestart()
    {
        using (Play p = new Play())
        {
            p.Click("CloseQuests");
            // The coins video pays 100 coins and the tickets video one ticket; the restart checks
            // both values were kept.
            p.Click("AddCoins");
            p.Click("VideoCoins");
            p.Click("AddTickets");
            p.Click("VideoTickets");
            p.Restart();
            Assert.Equal("100", p.Text("Coins"));
            Assert.Equal("1", p.Text("Tickets"));
        }
    }

    // SerializationManager round trips each kind and reads no other type; defaults when nothing is saved.
    [Fact]
    public void SavedValuesRoundTripAndDefault()
    {
        using (Play p = new Play())
        {
            SM.SaveFile("i", 42);
            SM.SaveFile("b", true);
            SM.SaveFile("s", "text");
            SM.SaveFile("o", new[] { 1, 2, 3 });
            Assert.Equal(42, SM.ReadFileInt("i"));
            Assert.True(SM.ReadFileBool("b"));
            Assert.Equal("text", SM.ReadFileString("s"));
            Assert.Equal(new[] { 1, 2, 3 }, (int[])SM.ReadFileObject("o"));
            SM.SaveFile("list", new System.Collections.Generic.List<int> { 1 });
            // A List<int> saves, but reading it back throws SerializationException, whereas the
            // int array above round trips.
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => SM.ReadFileObject("list"));
            // The optional second argument is the default for a missing key; with none given, a
            // missing string reads as empty and a missing object as null.
            Assert.Equal(7, SM.ReadFileInt("none", 7));
            Assert.True(SM.ReadFileBool("none", true));
            Assert.Equal(string.Empty, SM.ReadFileString("none"));
            Assert.Null(SM.ReadFileObject("none"));
            // The digest comes back as 32 lowercase hex characters, two per byte.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", SM.Md5Encrypter("abc"));
        }
    }

    // A gain shows first, the total half a second later; a loss shows at once.
    [Fact]
    public void WalletShowsGainThenTotal()
    {
        using (Play p = new Play())
        {
            Func<string> wallet = () => p.Text("Coins") + " " + p.Text("HardCoins");
            GuiManager.coins = 50;
            GuiManager.hardCoins = 3;
            // Right after the change the gain labels read "+ 50" and "+ 3" while the totals still
            // read 0.
            Assert.Equal("+ 50 + 3", p.Text("CoinsGain") + " " + p.Text("HardCoinsGain"));
            Assert.Equal("0 0", wallet());
            p.host.Wait(0.6f);
            Assert.Equal("50 3", wallet());
            // By 1.2 s both gain labels are gone.
            p.host.Wait(0.6f);
            Assert.False(p.Shown("CoinsGain") || p.Shown("HardCoinsGain"));
            // Going down from 50 to 20 and from 3 to 1 updates the totals at once with no gain
            // label.
            GuiManager.coins = 20;
            GuiManager.hardCoins = 1;
            Assert.Equal("20 1", wallet());
            Assert.False(p.Shown("CoinsGain") || p.Shown("HardCoinsGain"));
        }
    }

    // FULL, the count, at zero a countdown kept across runs, refilling after 20 min.
    [Fact]
    public void LivesCountdownSurvivesRestartAndRefills()
    {
        using (Play p = new Play())
        {
            // A full count of 10 reads FULL rather than a number.
            Assert.Equal("FULL", p.Text("Lives"));
            GuiManager.lives = 3;
            Assert.Equal("3", p.Text("Lives"));
            p.Click("CloseQuests");
            p.Click("Level1");
            // Lives are zeroed while the level's pre-game panel is open, which starts the refill
            // countdown and hides Play.
            GuiManager.lives = 0;
            p.host.Wait(0.1f);
            // Either reading is accepted because a second may pass between the clock starting and
            // the label being read.
            Assert.Contains(p.Text("Lives"), new[] { "20:00", "19:59" });
            Assert.False(p.Shown("Play"));
            // The clock is written five minutes in the past, so after the restart 15:00 of the 20
            // minutes remain.
            SM.SaveFile("livesClock", DateTime.Now.AddMinutes(-5).Ticks.ToString());
            p.Restart();
            Assert.Contains(p.Text("Lives"), new[] { "15:00", "14:59" });
            // Twenty-one minutes is past the 20-minute wait, so the restart refills to 10 and the
            // label reads FULL.
            SM.SaveFile("livesClock", DateTime.Now.AddMinutes(-21).Ticks.ToString());
            p.Restart();
            Assert.Equal("FULL", p.Text("Lives"));
            Assert.Equal(10, GuiManager.lives);
        }
    }

    // Lives start at 10 and stay within 0..10.
    [Fact]
    public void LivesStayWithinZeroToTen()
    {
        using (Play p = new Play())
        {
            Assert.Equal(10, GuiManager.lives);
            // Values above 10 are stored as 10 and values below 0 as 0.
            GuiManager.lives = 15;
            Assert.Equal(10, GuiManager.lives);
            GuiManager.lives = -3;
            Assert.Equal(0, GuiManager.lives);
        }
    }

    // Lock look, stars, star total; locked, star-gated, no-lives taps; free play costs no life.
    [Fact]
    public void LevelButtonsShowLocksStarsAndCheckTaps()
    {
        using (Play p = new Play())
        {
            LevelManager.levels[0].starAmount = 2;
            // The star total counts both levels and events: 2 from Level1 plus 1 from the event
            // gives the "3" checked below.
            Resources.Load<LevelInfo>("Events/Event001").starAmount = 1;
            // Level7 is unlocked but star-gated: with 3 stars it asks for 8.
            LevelManager.levels[6].unlock = true;
            p.Restart();
            Assert.Equal("1", p.Text("Level1Num"));
            Assert.True(Get<Toggle>("Level1Star2").isOn);
            Assert.False(Get<Toggle>("Level1Star3").isOn);
            Assert.Equal(Color.white, Get<Image>("Level1").color);
            // A locked level is grey and shows neither its number nor its stars, and tapping it
            // opens nothing.
            Assert.Equal(Color.grey, Get<Image>("Level2").color);
            Assert.False(p.Shown("Level2Num") || p.Shown("Level2Stars"));
            Assert.Equal("3", p.Text("Stars"));
            p.Click("Level2");
            Assert.False(p.Shown("PreGamePanel") || p.Shown("MsgPanel"));
            p.Click("Level7");
            Assert.Equal("You need 8 stars to play this level.", p.Text("Msg"));
            GuiManager.lives = 0;
            p.Click("Level1");
            // With no lives, a tap on an open level shows the lives panel instead of the pre-game
            // panel.
            Assert.True(p.Shown("LivesPanel"));
            Assert.False(p.Shown("PreGamePanel"));
            GuiManager.lives = 5;
            p.Click("FreePlay");
            Assert.StartsWith("scene: GamePlay", p.host.Screen());
            Assert.Equal("Unlimited001", LevelManager.currentLevel.levelId);
            // Free play loads the unlimited level and leaves lives at 5.
            Assert.Equal(5, GuiManager.lives);
        }
    }

    // The map opens the last unlocked level (or its open event) unless a panel, a tapped level's included, is up.
    [Fact]
    public void MapOpensLastUnlockedLevel()
    {
        using (Play p = new Play())
        {
            // Each reopen waits a second because the map opens its panel after a delay.
            Action reopen = () => { p.Restart(); p.host.Wait(1f); };
            p.host.Wait(1f);
            Assert.False(p.Shown("PreGamePanel"));
            LevelManager.levels[1].unlock = true;
            LevelManager.levels[2].unlock = true;
            reopen();
            // With levels 1 to 3 unlocked the map opens the last one, levels[2], named Level 3.
            Assert.Equal("Level 3", p.Text("LevelName"));
            foreach (LevelInfo level in LevelManager.levels)
                level.unlock = true;
            Resources.Load<LevelInfo>("Events/Event001").unlock = true;
            reopen();
            // With every level unlocked and Event001 open, the event is opened instead, and its
            // new badge shows.
            Assert.Equal("Event", p.Text("LevelName"));
            Assert.True(p.Shown("Event1New"));
            p.Restart();
            p.Click("Level1");
            p.host.Wait(1f);
            // A tapped level's panel is kept, so Level 1 shows instead of the last unlocked level.
            Assert.Equal("Level 1", p.Text("LevelName"));
            GuiManager.lives = 0;
            reopen();
            // With no lives the map opens the lives panel and no pre-game panel.
            Assert.True(p.Shown("LivesPanel"));
            Assert.False(p.Shown("PreGamePanel"));
        }
    }

    // The panel shows the level; Play spends a life (not with the pass), marks it played.
    [Fact]
    public void PreGameShowsLevelAndPlaySpendsLife()
    {
        using (Play p = new Play())
        {
            p.Click("CloseQuests");
            p.Click("Level1");
            Assert.Equal("Level 1", p.Text("LevelName"));
            // The three score targets, 60, 150 and 300, are listed one per line.
            Assert.Equal("-Score 60 points\n-Score 150 points\n-Score 300 points", p.Text("Targets"));
            // First-clear rewards are 100 coins and 1 ticket; no gold reward and no Obtained mark
            // show yet.
            Assert.Equal("100", p.Text("RewardCoins"));
            Assert.Equal("1", p.Text("RewardTickets"));
            Assert.False(p.Shown("RewardHardCoins") || p.Shown("Obtained"));
            p.Click("Play");
            Assert.StartsWith("scene: GamePlay", p.host.Screen());
            // Play spends one life: 10 becomes 9, and the level is marked played.
            Assert.Equal(9, GuiManager.lives);
            Assert.True(LevelManager.levels[0].played);
            LevelManager.levels[0].starAmount = 2;
            ShopManager.fullLives24 = true;
            p.Restart();
            p.Click("Level1");
            Assert.True(Get<Toggle>("PreStar2").isOn);
            Assert.False(Get<Toggle>("PreStar3").isOn);
            // Once stars are earned the panel shows Obtained in place of the coin reward.
            Assert.True(p.Shown("Obtained"));
            Assert.False(p.Shown("RewardCoins"));
            p.Click("Play");
            // With the 24-hour pass active Play spends no life, so lives stay at 9.
            Assert.Equal(9, GuiManager.lives);
        }
    }

    // PlayVideo needs an ad, then loads the level with 3 more shots, kept past the start offer; a restart has none.
    [Fact]
    public void PlayVideoGivesExtraShots()
    {
        using (Play p = new Play())
        {
            p.Click("CloseQuests");
            LevelManager.levels[1].unlock = true;
            p.Click("Level2");
            // The video offer appears about a second after the panel opens.
            p.host.Wait(1.1f);
            Adman.rewardedAdReady = false;
            p.Click("PlayVideo");
            Assert.Equal(NoVideo, p.Text("Msg"));
            Adman.rewardedAdReady = true;
            p.Click("PlayVideo");
            p.host.Wait(0.5f);
            Assert.Equal("3", p.Text("StartExtraAmount"));
            p.Click("NoThanks");
            // Eight shots are the level's five plus the three from the video; one life was spent
            // as usual.
            Assert.Equal(8, GameManager.currentShoots);
            Assert.Equal(9, GuiManager.lives);
            p.Click("Pause");
            p.Click("Restart");
            p.host.Wait(0.5f);
            p.Click("NoThanks");
            // A restart from the pause menu carries no bonus, so the level has its plain five
            // shots.
            Assert.Equal(5, GameManager.currentShoots);
        }
    }

    // Map videos need an ad, pay once (gold with the pass) and go; gold needs 3 stars.
    [Fact]
    public void MapVideosPayOnce()
    {
        using (Play p = new Play())
        {
            Adman.rewardedAdReady = false;
            p.Click("VideoGiftLives");
            Assert.Equal(NoVideo, p.Text("Msg"));
            Adman.rewardedAdReady = true;
            GuiManager.lives = 5;
            p.Click("VideoGiftLives");
            // The lives gift adds 2 lives, and afterwards both gift offers are hidden.
            Assert.Equal(7, GuiManager.lives);
            Assert.False(p.Shown("VideoGiftLives") || p.Shown("VideoGiftGold"));
            LevelManager.levels[0].starAmount = 3;
            ShopManager.fullLives24 = true;
            p.Restart();
            p.Click("VideoGiftLives");
            // With the pass active the lives gift pays 2 gold instead, leaving lives at 7.
            Assert.Equal(7, GuiManager.lives);
            Assert.Equal(2, GuiManager.hardCoins);
            // Level1 at 3 stars makes the gold gift available; it adds 2 more gold.
            p.Click("VideoGiftGold");
            Assert.Equal(4, GuiManager.hardCoins);
            Assert.False(p.Shown("VideoGiftLives") || p.Shown("VideoGiftGold"));
        }
    }

    // Lives for coins; for gold also the 24-hour pass, which its clock ends.
    [Fact]
    public void LivesBuysAndDayPass()
    {
        using (Play p = new Play())
        {
            p.Click("CloseQuests");
            GuiManager.lives = 2;
            GuiManager.coins = 8000;
            p.Click("AddLives");
            p.Click("BuyLivesCoins");
            Assert.Equal("You got 5 lives!", p.Text("Msg"));
            Assert.Equal("FULL", p.Text("Lives"));
            GuiManager.hardCoins = 80;
            p.Click("AddLives");
            p.Click("BuyLivesHardCoins");
            Assert.Equal("You got 5 lives and unlimited lives for 24 hours!", p.Text("Msg"));
            Assert.True(ShopManager.fullLives24);
            // Twenty-three hours after the pass began it is still active after a restart;
            // twenty-five hours ends it.
            SM.SaveFile("fullLives24Clock", DateTime.Now.AddHours(-23).Ticks.ToString());
            p.Restart();
            Assert.True(ShopManager.fullLives24);
            SM.SaveFile("fullLives24Clock", DateTime.Now.AddHours(-25).Ticks.ToString());
            p.Restart();
            Assert.False(ShopManager.fullLives24);
        }
    }

    // Store buttons show the stand-in prices; only a paid answer shows the confirmation.
    [Fact]
    public void StoreConfirmsOnlyPaidPurchases()
    {
        using (Play p = new Play())
        {
            p.Click("CloseQuests");
            p.Click("ShopButton");
            Assert.Equal("10 GOLD BALLS $0.99", p.Text("BuyGold10Text"));
            // Asking to buy shows no message and leaves the gold panel open until the store
            // answers.
            p.Click("BuyGold10");
            Assert.False(p.Shown("MsgPanel"));
            Assert.True(p.Shown("HardCoinsPanel"));
            // A paid answer for this product id shows the confirmation and closes the gold panel.
            InAppPurchaseManager.AnswerPaidForTest("soccergold1");
            Assert.Equal("You got 10 gold balls!", p.Text("Msg"));
            Assert.False(p.Shown("HardCoinsPanel"));
            p.Click("AddTickets");
            Assert.Equal("10 TICKETS $1.99", p.Text("BuyTickets10Text"));
            InAppPurchaseManager.AnswerPaidForTest("tickets");
            Assert.Equal("You got 10 tickets!", p.Text("Msg"));
            Assert.False(p.Shown("TicketsPanel"));
        }
    }

    // Each buy's exact price (ticket labels grow); short money opens a panel.
    [Fact]
    public void ShopChargesExactPricesAndRefusesShortMoney()
    {
        // Each row names the button that opens the panel, the buy button, whether the price is in
        // gold, and the price charged.
        var buys = new (string open, string buy, bool gold, int price)[]
        {
            ("AddLives", "BuyLivesCoins", false, 7500),
            ("AddLives", "BuyLivesHardCoins", true, 80),
            ("AddTickets", "BuyTicketsCoins", false, 2000),
            ("AddTickets", "BuyTicketsHardCoins", true, 70),
            ("AddTickets", "BuyTicketsHardCoins2", true, 135),
            ("AddCoins", "BuyCoinsHardCoins", true, 5),
        };
        using (Play p = new Play())
        {
            Func<string> prices = () => p.Text("TicketsPriceCoins") + " " + p.Text("TicketsPriceHardCoins") + " " + p.Text("TicketsPriceHardCoins2");
            p.Click("CloseQuests");
            p.Click("AddTickets");
            // The ticket labels read 2000, 20 and 35 at first, while the table charges 2000, 70
            // and 135.
            Assert.Equal("2000 20 35", prices());
            GuiManager.lives = 1;
            foreach (var b in buys)
            {
                // One below the price: the buy must be refused, the matching money panel must
                // open, and nothing may be charged.
                SetMoney(b.gold, b.price - 1);
                p.Click(b.open);
                p.Click(b.buy);
                Assert.True(p.Shown(b.gold ? "HardCoinsPanel" : "CoinsPanel"), b.buy);
                Assert.Equal(b.price - 1, Money(b.gold));
                // Whatever panels are up get closed, so each row starts from the map.
                foreach (string close in new[] { "CloseLives", "CloseCoins", "CloseShop", "CloseTickets", "CloseMsg" })
                {
                    if (p.Shown(close))
                        p.Click(close);
                }
                SetMoney(b.gold, b.price);
                p.Click(b.open);
                p.Click(b.buy);
                Assert.Equal(0, Money(b.gold));
                // Substring(3) drops "Add", so AddLives checks LivesPanel, AddTickets TicketsPanel
                // and AddCoins CoinsPanel.
                Assert.False(p.Shown(b.open.Substring(3) + "Panel"), b.buy);
                Assert.True(p.Shown("MsgPanel"), b.buy);
            }
            // The two lives buys take lives from 1 to 10.
            Assert.Equal(10, GuiManager.lives);
            // Sixteen tickets come from the three ticket buys.
            Assert.Equal("16", p.Text("Tickets"));
            // The ticket coin buy left coins at 0, so these 1000 coins are what the 5-gold coin
            // buy paid.
            Assert.Equal(1000, GuiManager.coins);
            p.Click("AddTickets");
            Assert.Equal("2300 170 185", prices());
        }
    }
}
