/*
 * Drives the game through a Play harness (clicks on objects by name, waits, screen taps, restarts)
 * to check the customize screen, the prize wheel with its skin strip, and the three quest slots.
 * Each test builds its own Play in a using block and arranges money, lives and tickets by writing
 * static manager fields directly before acting. OpenBalls, Spin and Slot wrap the steps the tests
 * share: reaching the balls tab, spinning and stopping the wheel by a tap, and reading the quest
 * id a slot holds. Random.InitState seeds pin the wheel stops, skin pools and quest draws so the
 * assertions can name exact outcomes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemsTests
{
    static void OpenBalls(Play p)
    {
        // The quest panel is up when the map opens (the quest test asserts it), so it is closed
        // before the map's customize button is clicked.
        p.Click("CloseQuests");
        p.Click("CustomizeButton");
        p.Click("BallsTab");
    }

    // A spin of the wheel stopped by a tap after `seconds`; returns the sector the marker reads.
    static int Spin(Play p, float seconds)
    {
        p.Click("Spin");
        p.host.Wait(seconds);
        // No prize may show yet: the wheel must still be turning after `seconds`, so the tap below
        // is what stops it.
        Assert.False(p.Shown("PrizePopup"));
        p.host.Tap(540, 960);
        // The 2.5 s wait lets the wheel settle before the marker and the angle are read.
        p.host.Wait(2.5f);
        int sector = RouletteManager.instance.marker.currentSector;
        float z = RouletteManager.instance.roulette.transform.localEulerAngles.z;
        // Twelve sectors of 30 degrees: z / 30 rounded gives the sector, and the double modulo
        // keeps the result in 0..11. For example z = 95 gives 3, while z = 355 rounds to 12 and
        // wraps to sector 0.
        Assert.Equal(sector, ((int)System.Math.Round(z / 30f) % 12 + 12) % 12);
        return sector;
    }

    static string Slot(int i)
    {
        return QuestManager.GetQuestByIndex(i).questId;
    }

    // Browse balls (wrapping back), buy with gold first, equip; GameManager.currentBall follows, saved.
    [Fact]
    public void CustomizeBrowsesBuysWithGoldFirstAndEquips()
    {
        using (Play p = new Play())
        {
            GuiManager.coins = 8000;
            GuiManager.hardCoins = 50;
            OpenBalls(p);
            Assert.Equal("Classic Ball", p.Text("ItemName"));
            Assert.Equal("EQUIPPED", p.Text("EquipLabel"));
            // PrevItem from the first ball wraps to the end of the list, where Fire Ball sits.
            p.Click("PrevItem");
            Assert.Equal("Fire Ball", p.Text("ItemName"));
            Assert.Equal("x2", p.Text("PowerAmount"));
            Assert.Equal("40", p.Text("Price"));
            Assert.Equal("balonoro", GameHost.FindActive("PriceIcon").GetComponent<Image>().sprite.name);
            p.Click("Buy");
            // Fire Ball costs 40 gold, so 50 - 40 leaves 10, and coins stay at 8000 even though
            // they were plentiful.
            Assert.Equal(10, GuiManager.hardCoins);
            Assert.Equal(8000, GuiManager.coins);
            Assert.False(p.Shown("Buy"));
            Assert.Equal("EQUIPPED", p.Text("EquipLabel"));
            // Buying also equips, so the current ball switches to the new one without an Equip
            // click.
            Assert.Equal("ball004", GameManager.currentBall.itemId);
            // NextItem from the last ball wraps forward to Classic Ball, which is now owned but no
            // longer equipped.
            p.Click("NextItem");
            Assert.Equal("EQUIP", p.Text("EquipLabel"));
            p.Click("Equip");
            Assert.Equal("EQUIPPED", p.Text("EquipLabel"));
            Assert.Equal("ball001", GameManager.currentBall.itemId);
            // After the restart, balls[3] (the entry tied to the Fire Ball purchase) is still
            // unlocked and the later equip choice is kept.
            p.Restart();
            Assert.True(GuiManager.balls[3].unlock);
            Assert.Equal("ball001", GameManager.currentBall.itemId);
        }
    }

    // Short money opens the matching panel and charges nothing; every list wraps both ways.
    [Fact]
    public void CustomizeWrapsBothWaysAndRefusesBuyingWithoutMoney()
    {
        using (Play p = new Play())
        {
            GuiManager.coins = 10000;
            // One gold short of the 40 the Fire Ball costs, while coins are ample.
            GuiManager.hardCoins = 39;
            OpenBalls(p);
            p.Click("PrevItem");
            p.Click("Buy");
            Assert.True(p.Shown("HardCoinsPanel"));
            // A refused buy charges neither currency and unlocks nothing.
            Assert.Equal(39, GuiManager.hardCoins);
            Assert.Equal(10000, GuiManager.coins);
            Assert.False(GuiManager.balls[3].unlock);
            p.Click("CloseShop");
            // Coins drop to 1499 before moving to Ice Ball, so its coin buy falls short and opens
            // the coins panel.
            GuiManager.coins = 1499;
            // A second PrevItem reaches Ice Ball, so Ice Ball sits just before Fire Ball at the
            // end of the list.
            p.Click("PrevItem");
            Assert.Equal("Ice Ball", p.Text("ItemName"));
            p.Click("Buy");
            Assert.True(p.Shown("CoinsPanel"));
            Assert.Equal(1499, GuiManager.coins);
            Assert.True(p.Shown("Buy"));
            p.Click("NextItem");
            // From Ice Ball, two NextItem steps pass Fire Ball and wrap to Classic Ball.
            p.Click("NextItem");
            Assert.Equal("Classic Ball", p.Text("ItemName"));
            // Each row gives a tab, the item a PrevItem wraps to from the tab's first item, and
            // the item NextItem then returns to.
            string[][] tabs = { new[] { "KitsTab", "Black Kit", "Home Kit" }, new[] { "BootsTab", "Golden Boots", "Classic Boots" } };
            foreach (string[] tab in tabs)
            {
                p.Click(tab[0]);
                p.Click("PrevItem");
                Assert.Equal(tab[1], p.Text("ItemName"));
                p.Click("NextItem");
                Assert.Equal(tab[2], p.Text("ItemName"));
            }
        }
    }

    // The tap stops the wheel on the sector under the marker, which pays; a ball sector runs the skin strip.
    [Fact]
    public void PrizeWheelPaysTheSectorUnderTheMarkerAndSkinStripUnlocksTheItem()
    {
        using (Play p = new Play())
        {
            // Two tickets: one is spent on each spin, which the count of 1 after the first spin
            // confirms.
            RouletteManager.tickets = 2;
            // Lives are zeroed so that a lives prize shows up as the whole count, just like coins
            // and hard coins.
            GuiManager.lives = 0;
            p.Click("CloseQuests");
            p.Click("RouletteButton");
            int sector = Spin(p, 1.1f);
            // Whichever of coins, hard coins or lives rose above zero is the prize paid, written
            // the way the sector labels read, such as "coins x100".
            string paid = GuiManager.coins > 0 ? "coins x" + GuiManager.coins
                : GuiManager.hardCoins > 0 ? "hardcoins x" + GuiManager.hardCoins : "lives x" + GuiManager.lives;
            Assert.Equal(p.Text(sector.ToString()), paid);
            Assert.Equal("1", p.Text("Tickets"));
            p.host.Wait(2f);
            Assert.EndsWith(p.Text("PrizeText"), paid);
            p.Click("ClosePrize");
            // Seed 0 makes a 0.6 s spin stop on a ball sector, which opens the skin strip.
            Random.InitState(0);
            Assert.Equal("ball", p.Text(Spin(p, 0.6f).ToString()));
            Assert.True(p.Shown("SkinWheel"));
            Transform strip = RouletteManager.instance.miniRoulette.transform;
            List<ItemInfo> skins = RouletteManager.instance.miniRoulettePrizes;
            // The strip's twelve children show the prize icons in the same order as
            // miniRoulettePrizes.
            for (int i = 0; i < 12; i++)
                Assert.Equal(skins[i].icon, strip.GetChild(i).GetChild(0).GetComponent<Image>().sprite);
            p.host.Tap(540, 960);
            p.host.Wait(3f);
            int slot = RouletteManager.instance.miniMarker.currentSector;
            // Slots are 254 units wide and slot 5 sits under the marker when the strip is at x =
            // 0; for x = -508 the marker reads 5 + (-2) = 3.
            Assert.Equal(slot, 5 + (int)System.Math.Round(strip.localPosition.x / 254f));
            ItemInfo won = skins[slot];
            // The won item is unlocked as soon as the strip stops, and the strip closes.
            Assert.True(won.unlock);
            Assert.False(p.Shown("SkinWheel"));
            p.host.Wait(2f);
            Assert.Equal(won.itemName, p.Text("PrizeText"));
            // With no tickets left the spin button leads to the tickets panel instead of spinning.
            Assert.True(p.Shown("MoreTickets"));
            p.Click("Spin");
            Assert.True(p.Shown("TicketsPanel"));
        }
    }

    // Each prize pays by type; ball and boots fill 12 skin slots of their kind: 9 one-star, 2 two-star, 1 three-star.
    [Fact]
    public void PrizesPayByTypeAndSkinPoolsAreNineTwoOne()
    {
        using (Play p = new Play())
        {
            // Lives start at 10 and are capped there, so zeroing them lets a lives prize add its
            // full amount.
            GuiManager.lives = 0;
            p.Click("CloseQuests");
            p.Click("RouletteButton");
            foreach (PrizeInfo prize in RouletteManager.instance.roulettePrizes)
            {
                int[] before = { GuiManager.lives, GuiManager.coins, GuiManager.hardCoins };
                prize.GetPrize();
                int[] after = { GuiManager.lives, GuiManager.coins, GuiManager.hardCoins };
                // The before and after arrays are ordered lives, coins, hard coins, and the cast
                // of prizeType indexes them; each prize must add its amount to exactly the
                // matching count, and ball and boots prizes must leave all three unchanged.
                for (int t = 0; t < 3; t++)
                    Assert.Equal(before[t] + ((int)prize.prizeType == t ? prize.amount : 0), after[t]);
            }
            // Five seeds give five draws of each 12-slot pool, so the kind and star split are
            // checked on more than one draw.
            for (int seed = 0; seed < 5; seed++)
            {
                Random.InitState(seed);
                foreach (PrizeInfo prize in RouletteManager.instance.roulettePrizes.Where(x => x.prizeType == PrizeInfo.prizeTypes.ball || x.prizeType == PrizeInfo.prizeTypes.boots))
                {
                    prize.GetPrize();
                    List<ItemInfo> skins = RouletteManager.instance.miniRoulettePrizes;
                    Assert.All(skins, s => Assert.Equal(prize.prizeType == PrizeInfo.prizeTypes.ball, s is BallInfo));
                    Assert.Equal(new[] { 9, 2, 1 }, new[] { 1, 2, 3 }.Select(n => skins.Count(s => s.starAmount == n)));
                }
            }
            // Building the strip pools never unlocks an item; only the strip stopping does, as the
            // wheel test shows.
            Assert.DoesNotContain(GuiManager.balls.Concat<ItemInfo>(GuiManager.boots), i => i.unlock && !i.unlockedAtStart);
        }
    }

    // Slots from data, goals in GamePlay show in the map panel, claims pay gold or lives and draw anew.
    [Fact]
    public void QuestsFillFromDataProgressInPlayAndClaimByType()
    {
        using (Play p = new Play())
        {
            // Seed 1 fixes which quests fill the three slots.
            Random.InitState(1);
            Assert.True(p.Shown("QuestPanel"));
            for (int i = 0; i < 3; i++)
            {
                QuestInfo info = QuestManager.GetQuestInfoById(Slot(i));
                Assert.Contains(info.steps.ToString(), p.Text("Quest" + (i + 1) + "Name"));
                Assert.Equal("+" + info.reward, p.Text("Quest" + (i + 1) + "Reward"));
                Assert.Equal("0/" + info.steps, p.Text("Quest" + (i + 1) + "Progress"));
            }
            // The slots are forced to these ids so the fixed shots below give known progress.
            string[] ids = { "goalsAreaTop", "pointsScore", "goalsConsecutive" };
            for (int i = 0; i < 3; i++)
                QuestManager.GetQuestByIndex(i).questId = ids[i];
            GuiManager.lives = 5;
            p.StartLevel("Level1");
            // Five fixed aim points in Level1: the centre point is used twice, then left, right
            // and a lower centre point.
            float[][] shots = { new[] { 540f, 1034f }, new[] { 540f, 1034f }, new[] { 333f, 1030f }, new[] { 747f, 1030f }, new[] { 540f, 1141f } };
            foreach (float[] s in shots)
                p.Shot(s[0], s[1]);
            p.Click("CloseStory");
            p.host.Wait(2f);
            p.Click("WinMenu");
            p.host.Wait(1f);
            Assert.True(p.Shown("QuestAlert"));
            Assert.Equal("2/2", p.Text("Quest1Progress"));
            Assert.Equal("540/600", p.Text("Quest2Progress"));
            Assert.Equal("3/3", p.Text("Quest3Progress"));
            Assert.Equal("CLAIM", p.Text("Quest1ClaimText"));
            // A complete quest reads CLAIM and an incomplete one REWARD, like the 540/600 points
            // quest.
            Assert.Equal("REWARD", p.Text("Quest2ClaimText"));
            p.Click("Quest1Claim");
            // The claim pays its reward in hard coins, and the slot then draws a fresh quest
            // flagged as new, with progress back at zero.
            Assert.Equal(3, GuiManager.hardCoins);
            Assert.True(p.Shown("Quest1New"));
            Assert.StartsWith("0/", p.Text("Quest1Progress"));
            // The fresh draw differs from the two quests still held.
            Assert.Equal(3, new[] { Slot(0), Slot(1), Slot(2) }.Distinct().Count());
            p.Click("Quest3Claim");
            Assert.Equal(6, GuiManager.lives);
            // Once no slot can be claimed, both the quest panel and the alert close.
            Assert.False(p.Shown("QuestPanel"));
            Assert.False(p.Shown("QuestAlert"));
        }
    }

    // Draws never repeat a held quest, also when no free quest passes the roll (only ratio 50 in the
    // pool); a step goes to the first open matching slot; only complete quests pay.
    [Fact]
    public void QuestSlotsDrawDistinctReportToOpenMatchesAndClaimOnlyComplete()
    {
        using (Play p = new Play())
        {
            // The second pool keeps only quests with ratio below 100, so draws must also succeed
            // when a roll can fail for every free quest.
            foreach (var pool in new[] { QuestManager.quests, QuestManager.quests.FindAll(q => q.ratio < 100) })
            {
                QuestManager.quests = pool;
                for (int seed = 0; seed < 20; seed++)
                {
                    Random.InitState(seed);
                    for (int i = 0; i < 3; i++)
                        QuestManager.GetQuestByIndex(i).ResetSlot();
                    for (int i = 0; i < 3; i++)
                        QuestManager.GenerateQuest(i);
                    string[] drawn = { Slot(0), Slot(1), Slot(2) };
                    Assert.Equal(3, drawn.Distinct().Count());
                    Assert.All(drawn, id => Assert.Contains(QuestManager.quests, q => q.questId == id));
                }
            }
            QuestManager.quests = null;
            // Slots 0 and 2 both hold goalsPlain, which tests where a shared id's steps go.
            string[] ids = { "goalsPlain", "goalsAreaTop", "goalsPlain" };
            for (int i = 0; i < 3; i++)
                QuestManager.GetQuestByIndex(i).questId = ids[i];
            QuestManager.ReportQuest("goalsAreaTop", 1);
            // Five steps fill slot 0; the next goalsPlain step skips the complete slot 0 and goes
            // to slot 2, and bullseyeHit matches no slot, giving {5, 1, 1}.
            QuestManager.ReportQuest("goalsPlain", 5);
            QuestManager.ReportQuest("goalsPlain", 1);
            QuestManager.ReportQuest("bullseyeHit", 1);
            Assert.Equal(new[] { 5, 1, 1 }, Enumerable.Range(0, 3).Select(i => QuestManager.GetQuestByIndex(i).currentStep));
            // Progress survives the restart, and a complete slot raises the alert.
            p.Restart();
            Assert.True(p.Shown("QuestAlert"));
            Assert.Equal("CLAIM", p.Text("Quest1ClaimText"));
            // Quest 2 is at 1/2, so its claim pays nothing and its progress is kept.
            p.Click("Quest2Claim");
            Assert.Equal(0, GuiManager.hardCoins);
            Assert.Equal("1/2", p.Text("Quest2Progress"));
            p.Click("Quest1Claim");
            Assert.Equal(5, GuiManager.hardCoins);
            // The redraw for slot 0 avoids both held ids as well as "none".
            Assert.DoesNotContain(Slot(0), new[] { "none", "goalsPlain", "goalsAreaTop" });
            Assert.Equal(0, QuestManager.GetQuestByIndex(0).currentStep);
            Assert.False(p.Shown("QuestAlert"));
        }
    }
}
