/*
 * Holds the running level state in statics: the level, target, shots left and score. The property
 * setters apply the ball's score factor, send score popups and raise OnFinish when shots run out.
 * Awake loads the level and sets up shots and the clock. OnEnable hooks LevelSetup to SetLevel,
 * the clock's end to OnFinish and each finished shot to Goal. LevelSetup places the ball and wall
 * and resets the scene actors. Goal spends a shot and scores a goal either by its area or by the
 * level's fixed goalFactor.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public delegate void DelegateHandler();
    /// <summary>
    /// This stays null until Awake runs, and the currentShoots setter dereferences it, so shots
    /// can't be set before then.
    /// </summary>
    public static LevelInfo currentLevel = null;
    public static bool extra;
    public ClockInGame clock;
    public static int currentTarget;
    public static int currentShootsR;
    public static int currentScoreR;

    public static DelegateHandler SetLevel;
    public static event DelegateHandler OnFinish;

    public static void NotifyFinish()
    {
        if (OnFinish != null)
        {
            OnFinish();
        }
    }

    public static int currentShoots
    {
        get { return currentShootsR; }
        set
        {
            currentShootsR = value;

            // On levels whose id contains "000", the story is requested each time shots are set to
            // half the level's count or lower. Integer division applies, so with 5 shots it fires
            // at 2 or fewer.
            if (currentLevel.levelId.Contains("000") && currentShootsR <= currentLevel.shoots / 2)
                StoryManager.instance.ShowStory("ChangeControl");

            // Only levels with a shot limit finish here; timed levels finish through the clock's
            // OnFinishWait.
            if (currentShootsR <= 0 && currentLevel.shoots > 0)
                GameManager.NotifyFinish();
        }
    }

    public static int currentScore
    {
        get { return currentScoreR; }
        set
        {
            // The setter works on the difference from the stored score. Setting 0 from 200 gives
            // add -200, or -300 with a 1.5 factor, and the clamp below brings the result to 0.
            int add = value - currentScoreR;

            // Factors of 1 or less leave the amount unchanged.
            if (currentBall.scoreFactor > 1.0f)
            {
                add = System.Convert.ToInt32(add * currentBall.scoreFactor);
            }

            // Only gains produce a popup, so the reset in Awake shows none.
            if (add > 0)
            {
                PlusScore.SendScore(add);
            }

            currentScoreR += add;

            if (currentScoreR < 0)
            {
                currentScoreR = 0;
            }
        }
    }



    public static BallInfo currentBall
    {
        get { return BallInfo.GetSelected(); }
    }

    public static BootInfo currentBoots
    {
        get { return BootInfo.GetSelected(); }
    }

    /// <summary>
    /// Public so a restart can re-run it; extra adds 3 shots or 10 seconds until the start offer
    /// clears it.
    /// </summary>
    public void Awake()
    {
        currentLevel = LevelManager.GetCurrentLevel();
        currentTarget = currentLevel.scoreTarget;
        currentScore = 0;

        if (currentLevel.shoots > 0)
        {
            currentShoots = (extra) ? currentLevel.shoots + 3 : currentLevel.shoots;
        }

        if (currentLevel.secs > 0)
        {
            // Only timed levels fetch the clock here. OnEnable subscribes to this.clock, so on
            // other levels it must already be assigned in the inspector.
            clock = GetComponent<ClockInGame>();
            clock.secs = (extra) ? currentLevel.secs + 10 : currentLevel.secs;
            clock.enabled = true;
            clock.totalTime = new System.TimeSpan(0, 0, clock.secs);
            clock.RestartTime();
        }
    }

    void OnEnable()
    {
        SetLevel += LevelSetup;
        this.clock.OnFinishWait += GameManager.NotifyFinish;
        GoalDetermine.EventFinishShoot += Goal;
    }

    void OnDisable()
    {
        SetLevel -= LevelSetup;
        this.clock.OnFinishWait -= GameManager.NotifyFinish;
        GoalDetermine.EventFinishShoot -= Goal;
    }

    public void LevelSetup()
    {
        if (!currentLevel.randomPos)
        {
            // posX and posZ pick a point between the distance limits, and Z is negated. For
            // example, min 10, max 30 and posZ 0.5 give -20. The int cast drops any fraction.
            Shoot.share.BallPositionX = (int)Mathf.Lerp(Shoot.share._distanceMinX, Shoot.share._distanceMaxX, currentLevel.posX);
            Shoot.share.BallPositionZ = (int)-Mathf.Lerp(Shoot.share._distanceMinZ, Shoot.share._distanceMaxZ, currentLevel.posZ);
            Shoot.share.reset(Shoot.share.BallPositionX, Shoot.share.BallPositionZ);
        }
        else
        {
            Shoot.share.reset();
        }

        Wall.share.IsWall = currentLevel.wall;

        if (Wall.share.IsWall)
        {
            // The wall is placed from the ball's position, so it has to follow the reset above.
            Wall.share.setWall(Shoot.share._ball.transform.position);
        }

        GoalKeeperHorizontalFly.share.reset();
        GoalKeeper.share.reset();
        GoalDetermine.share.reset();
        CameraManager.share.reset();
        SlowMotion.share.reset();
        GoalKeeperLevel.share.setLevel(currentLevel.goalKeeperLevel);
    }

    void Goal(bool isGoal, Area area)
    {
        if (currentLevel.shoots > 0)
        {
            // On limited levels every finished shot costs one, goal or not, and this can end the
            // level through the setter.
            currentShoots--;
        }

        if (!isGoal)
        {
            return;
        }

        // A positive goalFactor replaces the area points. Area points are skipped only when the
        // level has in-goal targets and scores only in them.
        if (currentLevel.goalFactor > 0)
        {
            currentScore += currentLevel.goalFactor;
        }
        else if (!currentLevel.dianasInGoal || !currentLevel.scoreOnlyInDianas)
        {
            switch (area)
            {
                case Area.CornerLeft:
                    // Each amount goes through the setter, so a corner goal with scoreFactor 1.5
                    // adds 225.
                    currentScore += 150;
                    break;
                case Area.CornerRight:
                    currentScore += 150;
                    break;
                case Area.Left:
                    currentScore += 90;
                    break;
                case Area.Normal:
                    currentScore += 60;
                    break;
                case Area.Right:
                    currentScore += 90;
                    break;
                case Area.Top:
                    currentScore += 120;
                    break;
            }
        }
    }
}
