using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PanelsTests
{
    static bool Muted(string name)
    {
        return GameHost.FindActive(name).GetComponent<AudioSource>().mute;
    }

    // What the game logs while an action runs.
    static string Log(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return log.ToString();
    }

    // Settings toggles survive a restart, mute the music and sounds, precision shots go to the laser's target.
    [Fact]
    public void SettingsSavedAndPrecisionAim()
    {
        using (Play p = new Play())
        {
            p.Click("CloseQuests");
            p.Click("SettingsButton");
            p.Click("MusicToggle");
            p.Click("SoundToggle");
            p.Click("PrecisionToggle");
            Assert.True(Muted("Music"));
            p.Restart();
            p.Click("SettingsButton");
            Assert.False(p.On("MusicToggle"));
            Assert.False(p.On("SoundToggle"));
            Assert.True(p.On("PrecisionToggle"));
            Assert.True(Muted("Music"));
            p.Click("CloseSettings");
            p.StartLevel("Level1");
            Assert.True(Muted("StadiumMusic") && Muted("Audience"));
            p.Click("Pause");
            Assert.True(p.On("Precision"));
            p.Click("Music");
            Assert.True(SettingsManager.music);
            p.Click("Resume");
            p.host.Tap(333, 1030);
            Assert.Equal(LaserFromCam.instance.target.position, Shoot.share.aimPoint);
            p.host.Wait(3);
            Assert.Equal("150", p.Text("Score"));
        }
    }

    // The first level's control tip shows once ever; the stage-end story shows on the map once.
    [Fact]
    public void StoriesShowOnce()
    {
        using (Play p = new Play())
        {
            p.StartLevel("Level1");
            p.Shot(333, 1030);
            p.Shot(333, 1030);
            Assert.False(p.Shown("ChangeControlText"));
            p.Shot(333, 1030);
            Assert.True(p.Shown("ChangeControlText"));
            p.Click("CloseStory");
            p.Shot(333, 1030);
            Assert.False(p.Shown("ChangeControlText"));
            p.Restart();
            p.StartLevel("Level1");
            for (int i = 0; i < 3; i++)
                p.Shot(333, 1030);
            Assert.False(p.Shown("ChangeControlText"));

            LevelManager.levels[5].unlock = true;
            for (int round = 0; round < 2; round++)
            {
                p.Restart();
                p.StartLevel("Level6");
                for (int i = 0; i < 5; i++)
                    p.Shot(540, 1034);
                p.host.Wait(2);
                p.Click("WinMenu");
                p.host.Wait(1);
                Assert.Equal(round == 0, p.Shown("StoryEventsText"));
            }
        }
    }

    // The roulette hint (with a ticket) and the customize hint (leaving the wheel after a won item) show once.
    [Fact]
    public void HintsShowOnce()
    {
        using (Play p = new Play())
        {
            Assert.False(p.Shown("RouletteHint"));
            RouletteManager.tickets = 1;
            p.Restart();
            Assert.True(p.Shown("RouletteHint"));
            p.Click("CloseRouletteHint");
            p.Restart();
            Assert.False(p.Shown("RouletteHint"));

            UnityEngine.Random.InitState(1);
            p.Click("RouletteButton");
            p.Click("Spin");
            p.host.Wait(1.3f);
            p.host.Tap(540, 960);
            p.host.Wait(4f);
            p.host.Tap(540, 960);
            p.host.Wait(5f);
            p.Click("ClosePrize");
            Assert.False(p.Shown("CustomizeHint"));
            p.Click("CloseRoulette");
            Assert.True(p.Shown("CustomizeHint"));
            p.Click("CloseCustomizeHint");
            p.Click("RouletteButton");
            GuiManager.balls[3].unlock = true;
            p.Click("CloseRoulette");
            Assert.False(p.Shown("CustomizeHint"));
        }
    }

    // The rate prompt after Level4 (id 003) on, not before. (Shop panels opened on demand are
    // checked with the map, shop and prize wheel tests.)
    [Fact]
    public void RatePromptFromLevel4On()
    {
        using (Play p = new Play())
        {
            LevelManager.levels[2].unlock = true;
            LevelManager.levels[3].unlock = true;
            foreach (string level in new[] { "Level1", "Level3", "Level4" })
            {
                p.StartLevel(level);
                p.Click("Pause");
                string log = Log(() => { p.Click("Menu"); p.host.Wait(0.2f); });
                Assert.Equal(level == "Level4", log.Contains("log: RateMe: rate prompt shown"));
            }
        }
    }

    // TimeEvents hide the coins gain after 1 s and the message after 2 s, and show the pre-game video offer after 1 s.
    [Fact]
    public void TimeEventsHideAndShow()
    {
        using (Play p = new Play())
        {
            p.Click("AddCoins");
            p.Click("VideoCoins");
            Assert.True(p.Shown("MsgPanel") && p.Shown("CoinsGain"));
            p.host.Wait(0.8f);
            Assert.True(p.Shown("CoinsGain"));
            p.host.Wait(0.4f);
            Assert.False(p.Shown("CoinsGain"));
            Assert.True(p.Shown("MsgPanel"));
            p.host.Wait(1f);
            Assert.False(p.Shown("MsgPanel"));

            p.Click("Level1");
            Assert.False(p.Shown("PlayVideo"));
            p.host.Wait(1.1f);
            Assert.True(p.Shown("PlayVideo"));
        }
    }

    // ClockInGame: a timed level's Time counts down (GoalFactorOnTimedLevel runs it to the end).
    [Fact]
    public void TimedLevelCountsDown()
    {
        using (Play p = new Play())
        {
            LevelManager.levels[2].unlock = true;
            p.StartLevel("Level3");
            Assert.Equal("00:38", p.Text("Time"));
            p.host.Wait(5f);
            Assert.Equal("00:33", p.Text("Time"));
        }
    }
}
