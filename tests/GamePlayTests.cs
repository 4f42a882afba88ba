/*
 * Plays the game end to end through a Play session, which each test disposes when done. Taps go to
 * UI objects by name, p.Shot and host.Swipe fire the ball from screen points, and host.Wait moves
 * game time on. Results are read from shown panels, label texts, image sprites and fills, and from
 * static fields such as GuiManager.coins, GuiManager.lives, LevelManager.levels and
 * RouletteManager.tickets. The screen points are fixed: (333, 1030) and (747, 1030) are the top
 * corners of the goal, (333, 919) and (747, 919) the low ones, as the TargetsOnlyScore labels name
 * them, (540, 919) and (540, 1034) the centre, and (142, 942) a miss.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests
{
    /// <summary>
    /// Returns the sprite name on the Image of the named active object; tests compare it with check
    /// and noCheck to read the goal ticks on the end panels.
    /// </summary>
    static string Sprite(string name)
    {
        return GameHost.FindActive(name).GetComponent<Image>().sprite.name;
    }

    /// <summary>
    /// Spends n shots at (142, 942), which scores nothing: in AreaScoresBarsAndShots the score
    /// stays at 360 while the shots drop from 1 to 0.
    /// </summary>
    static void Misses(Play p, int n)
    {
        for (int i = 0; i < n; i++)
            p.Shot(142, 942);
    }

    // Marks the first levels unlocked, restarts the game and plays the level from its pre-game panel.
    static void OpenLevel(Play p, int number)
    {
        // levels is indexed from 0 and the buttons from 1, so number 3 unlocks levels[0] to
        // levels[2] and opens button Level3, the level the test comments call Level002.
        for (int i = 0; i < number; i++)
            LevelManager.levels[i].unlock = true;
        p.Restart();
        if (p.Shown("CloseQuests"))
            p.Click("CloseQuests");
        p.Click("Level" + number);
        p.Click("Play");
        // Callers then choose on the pre-game panel, with NoThanks or WatchVideoExtra.
        p.host.Wait(0.5f);
    }

    // A level played from the map ends on the win panel, pays, saves its stars and unlocks the next; a worse replay pays nothing and keeps the stars.
    [Fact]
    public void LevelPlayedToWin()
    {
        using (Play p = new Play())
        {
            // Level1 gives 5 shots: two go to the top corners and three miss. The full three stars
            // show that the corners alone reach the 300-point third goal.
            p.StartLevel("Level1");
            Assert.Equal(9, GuiManager.lives);
            p.Shot(333, 1030);
            p.Shot(747, 1030);
            Misses(p, 3);
            Assert.True(p.Shown("WinPanel"));
            Assert.True(p.On("WinStar1") && p.On("WinStar2") && p.On("WinStar3"));
            Assert.Equal("Score 300 points", p.Text("WinGoalText3"));
            Assert.Equal("check", Sprite("WinGoalCheck3"));
            Assert.Equal("100", p.Text("WinCoins"));
            Assert.Equal("1", p.Text("WinTickets"));
            Assert.False(p.Shown("WinHardCoins"));
            Assert.Equal(3, LevelManager.levels[0].starAmount);
            Assert.True(LevelManager.levels[1].unlock);
            Assert.Equal(100, GuiManager.coins);
            Assert.Equal(1, RouletteManager.tickets);
            // The replay scores 60 with one centre shot and four misses, for one star only. So it
            // pays 0 coins and 0 tickets, and levels[0] keeps its 3 stars, as Level1Star3 on the
            // map shows.
            p.Click("WinRestart");
            p.host.Wait(2f);
            p.Shot(540, 919);
            Misses(p, 4);
            Assert.True(p.On("WinStar1"));
            Assert.False(p.On("WinStar2"));
            Assert.Equal("0", p.Text("WinCoins"));
            Assert.Equal("0", p.Text("WinTickets"));
            Assert.Equal(100, GuiManager.coins);
            Assert.Equal(1, RouletteManager.tickets);
            Assert.Equal(9, GuiManager.lives);
            p.Click("WinMenu");
            p.host.Wait(1f);
            Assert.Equal("2", p.Text("Level2Num"));
            Assert.True(p.On("Level1Star3"));
        }
    }

    // Start video +3 shots, one extra video +5 shots on running out, then the lose panel's video gives a life.
    [Fact]
    public void VideosInPlay()
    {
        using (Play p = new Play())
        {
            // The start video lifts the 5 shots to 8. Eight misses then open the extra panel
            // titled OUT OF SHOTS!, whose video gives 5 more shots and hides the panel at once.
            OpenLevel(p, 2);
            p.Click("WatchVideoExtra");
            p.host.Wait(2f);
            Assert.Equal("8", p.Text("Shots"));
            Assert.EndsWith("m", p.Text("Distance"));
            Misses(p, 8);
            Assert.Equal("OUT OF SHOTS!", p.Text("ExtraTitle"));
            p.Click("WatchVideoMore");
            Assert.False(p.Shown("ExtraPanel"));
            Assert.Equal("5", p.Text("Shots"));
            // The second run-out opens no extra panel and goes straight to the lose panel with no
            // star; its life video takes lives from 9 to 10.
            p.host.Wait(2f);
            Misses(p, 5);
            Assert.False(p.Shown("ExtraPanel"));
            Assert.True(p.Shown("LosePanel"));
            Assert.False(p.On("LoseStar1"));
            Assert.Equal("noCheck", Sprite("LoseGoalCheck1"));
            Assert.Equal(9, GuiManager.lives);
            p.Click("WatchVideoLife");
            Assert.Equal(10, GuiManager.lives);
        }
    }

    // Area points on Level000 (keeper hidden, so the centre scores), the star bars, shots spent on a miss and the finish.
    [Fact]
    public void AreaScoresBarsAndShots()
    {
        using (Play p = new Play())
        {
            // Scores trace 90 for the low left, +60 for the centre to 150, +120 for (540, 1034) to
            // 270, and +90 for the low right to 360. The star fills are read at 90 and at 270.
            p.StartLevel("Level1");
            p.Shot(333, 919);
            Assert.Equal("90", p.Text("Score"));
            Assert.Equal(1f, GameHost.FindActive("StarFill1").GetComponent<Image>().fillAmount);
            Assert.Equal(1f / 3f, GameHost.FindActive("StarFill2").GetComponent<Image>().fillAmount, 3);
            Assert.Equal(0f, GameHost.FindActive("StarFill3").GetComponent<Image>().fillAmount);
            p.Shot(540, 919);
            Assert.Equal("150", p.Text("Score"));
            p.Shot(540, 1034);
            Assert.Equal("270", p.Text("Score"));
            Assert.Equal(0.8f, GameHost.FindActive("StarFill3").GetComponent<Image>().fillAmount, 3);
            // The fifth shot misses: shots go from 1 to 0, the score stays the same, and only then
            // does the win panel show.
            p.Shot(747, 919);
            Assert.Equal("360", p.Text("Score"));
            Assert.Equal("1", p.Text("Shots"));
            Assert.False(p.Shown("WinPanel"));
            Misses(p, 1);
            Assert.Equal("0", p.Text("Shots"));
            Assert.Equal("360", p.Text("Score"));
            Assert.True(p.Shown("WinPanel"));
        }
    }

    // The equipped ball's scoreFactor (Ice Ball, 1.5) scales each goal.
    [Fact]
    public void BallScoreFactor()
    {
        using (Play p = new Play())
        {
            // The first ball with scoreFactor 1.5 is unlocked and selected, which makes it
            // GameManager.currentBall.
            BallInfo ice = GuiManager.balls.First(b => b.scoreFactor == 1.5f);
            ice.unlock = true;
            ice.SelectItem();
            Assert.Same(ice, GameManager.currentBall);
            p.StartLevel("Level1");
            // A centre goal is 60 before the factor, so it counts 90 here. The top left's 150
            // becomes +225, which is shown 1.7 seconds after the swipe and added by 3 seconds to
            // give 315.
            p.Shot(540, 919);
            Assert.Equal("90", p.Text("Score"));
            p.host.Swipe(540, 300, 333, 1030);
            p.host.Wait(1.7f);
            Assert.Equal("+225", p.Text("PlusScore"));
            p.host.Wait(1.3f);
            Assert.Equal("315", p.Text("Score"));
        }
    }

    // Level002's goalFactor gives 100 a goal in any area; the timed level ends when the clock runs out.
    [Fact]
    public void GoalFactorOnTimedLevel()
    {
        using (Play p = new Play())
        {
            // NoThanks skips the start video; the shown Time label and hidden Shots label mark the
            // level as timed.
            OpenLevel(p, 3);
            p.Click("NoThanks");
            p.host.Wait(2f);
            Assert.True(p.Shown("Time"));
            Assert.False(p.Shown("Shots"));
            // On Level1 the low left gives 90 and (540, 1034) gives 120, yet each gives 100 here.
            p.Shot(333, 919);
            Assert.Equal("100", p.Text("Score"));
            p.Shot(540, 1034);
            Assert.Equal("200", p.Text("Score"));
            // The clock runs out between 30 and 36 seconds after the second shot, and the win
            // panel then pays 2 hard coins.
            p.host.Wait(30f);
            Assert.False(p.Shown("WinPanel"));
            p.host.Wait(6f);
            Assert.True(p.Shown("WinPanel"));
            Assert.Equal("2", p.Text("WinHardCoins"));
        }
    }

    // Level004: a hit on the shown target gives 50 and stops the ball; a goal elsewhere gives nothing; only hits in a row complete the streak quest.
    [Fact]
    public void TargetsOnlyScore()
    {
        // Maps the TargetInGoal label text to the screen point of that target.
        var spots = new Dictionary<string, Vector2>
        {
            { "Target: top left", new Vector2(333, 1030) },
            { "Target: top right", new Vector2(747, 1030) },
            { "Target: low left", new Vector2(333, 919) },
            { "Target: low right", new Vector2(747, 919) },
        };
        using (Play p = new Play())
        {
            // Seeds Random before the level so the targets picked can repeat from run to run.
            Random.InitState(3);
            OpenLevel(p, 5);
            p.Click("NoThanks");
            p.host.Wait(2f);
            // Quest 0 is made the consecutive-hits quest, whatever quest the level gave.
            QuestManager.GetQuestByIndex(0).questId = "bullseyeConsecutive";
            Vector2 at = spots[p.Text("TargetInGoal")];
            p.host.Swipe(540, 300, at.x, at.y);
            p.host.Wait(1.7f);
            // A target hit shows no GoalFx and scores 50. The later goal outside the target shows
            // GoalFx and leaves the score at 50.
            Assert.False(p.Shown("GoalFx"));
            p.host.Wait(1.3f);
            Assert.Equal("50", p.Text("Score"));
            Vector2 other = spots.First(s => s.Key != p.Text("TargetInGoal")).Value;
            p.host.Swipe(540, 300, other.x, other.y);
            p.host.Wait(1.7f);
            Assert.True(p.Shown("GoalFx"));
            p.host.Wait(1.3f);
            Assert.Equal("50", p.Text("Score"));
            // Two more target hits follow the goal that broke the run, and the quest counts as
            // completed only after the second.
            for (int i = 0; i < 2; i++)
            {
                at = spots[p.Text("TargetInGoal")];
                p.Shot(at.x, at.y);
                Assert.Equal(i == 1, QuestManager.GetQuestByIndex(0).IsCompleted());
            }
        }
    }

    // Level005: the reward box pays and breaks, the crystal shatters.
    [Fact]
    public void Boxes()
    {
        using (Play p = new Play())
        {
            Random.InitState(1);
            OpenLevel(p, 6);
            p.Click("NoThanks");
            p.host.Wait(2f);
            // The payout text may be +50, +5 or +1, so the test checks only that coins, hard coins
            // and lives together grew.
            int wallet = GuiManager.coins + GuiManager.hardCoins + GuiManager.lives;
            p.host.Swipe(540, 300, 333, 919);
            p.host.Wait(1.7f);
            Assert.Contains(p.Text("RewardAmount"), new[] { "+50", "+5", "+1" });
            p.host.Wait(1.3f);
            Assert.True(GuiManager.coins + GuiManager.hardCoins + GuiManager.lives > wallet);
            p.Shot(747, 1030);
            p.host.Wait(1f);
            Assert.False(p.Shown("RewardBox"));
            Assert.False(p.Shown("CrystalBox"));
            Assert.True(p.Shown("TntBox"));
            Assert.Equal("240", p.Text("Score"));
        }
    }

    // Pause, resume, restart (no life spent), the lose panel without a video (its hidden button pays no later video), and the pause menu back to the map.
    [Fact]
    public void PauseRestartLoseAndMenu()
    {
        using (Play p = new Play())
        {
            p.StartLevel("Level1");
            // Pausing and resuming leaves the shot count alone. Restart from the pause menu then
            // sets the score to 0 and the shots to 5 and spends no life.
            p.Click("Pause");
            Assert.True(p.Shown("PausePanel"));
            p.Click("Resume");
            Assert.False(p.Shown("PausePanel"));
            p.Shot(333, 1030);
            Assert.Equal("150", p.Text("Score"));
            p.Click("Pause");
            p.Click("Restart");
            p.host.Wait(2f);
            Assert.Equal("0", p.Text("Score"));
            Assert.Equal("5", p.Text("Shots"));
            Assert.Equal(9, GuiManager.lives);
            // With no rewarded ad ready, running out skips the extra panel and hides the life
            // video button on the lose panel.
            Adman.rewardedAdReady = false;
            Misses(p, 5);
            Assert.False(p.Shown("ExtraPanel"));
            Assert.True(p.Shown("LosePanel"));
            Assert.False(p.Shown("WatchVideoLife"));
            p.Click("LoseRestart");
            p.host.Wait(2f);
            p.Click("Pause");
            p.Click("Menu");
            p.host.Wait(1f);
            Assert.Equal("Map", SceneManager.GetActiveScene().name);
            // The ad is ready again before a coins video on the map. Lives staying at 9 shows that
            // the lose panel's hidden life button left no payout waiting.
            Adman.rewardedAdReady = true;
            p.Click("AddCoins");
            p.Click("VideoCoins");
            Assert.Equal(9, GuiManager.lives);
        }
    }
}
