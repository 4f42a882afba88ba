using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The GamePlay scene: one level of free kicks, built as the Unity scene holds it. World layout
/// (metres): goal line along x at z = 0, posts at x = +-3.66, bar at y = 2.44, the goal opening
/// toward -z; the ball on the ground 18 to 30 m in front (z &lt; 0); the camera on the line from the
/// middle of the goal through the ball, behind it (stubs/FreeKick CameraManager places it each
/// turn), so the goal mouth is always at the same place on the screen. Keeper root at the middle
/// of the goal line; wall, ball and camera are placed each turn by the free-kick parts.
/// </summary>
public static class GamePlayScene
{
    // Layer of the aim plane that LaserFromCam's ray looks for (precision mode).
    public const int AimLayer = 8;

    public static void Register()
    {
        SceneManager.Register("GamePlay", Build);
        Prefabs.Register();
    }

    static void Build()
    {
        new GameObject("SentencesReader").AddComponent<SentencesReader>();

        // Level state: GameManager first, so a finished shot is counted before other listeners run.
        GameObject manager = new GameObject("GameManager");
        GameManager gm = manager.AddComponent<GameManager>();
        ClockInGame clock = manager.AddComponent<ClockInGame>();
        clock.enabled = false;              // GameManager.Awake turns it on for timed levels
        gm.clock = clock;
        manager.AddComponent<QuestReporter>();
        manager.AddComponent<SlowMotion>();
        manager.AddComponent<AutoResetAfterShootFinish>();

        // The ball enters this trigger just after the kick; before the kicker, so a new turn sets the
        // kicker's animator speed back to 1 before AnimController kicks again.
        GameObject kickTrigger = Ui.Thing("KickTrigger", null, Vector3.zero);
        kickTrigger.transform.localScale = new Vector3(1.5f, 2f, 0.6f);
        kickTrigger.AddComponent<BoxCollider>().isTrigger = true;
        TriggerShot triggerShot = kickTrigger.AddComponent<TriggerShot>();
        triggerShot.offset = 1f;

        GameObject ball = Ui.Thing("Ball", null, new Vector3(0, 0.11f, -20f));
        ball.tag = "Ball";
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>().radius = 0.11f;
        ball.AddComponent<Shoot>();
        GameObject ballModel = Ui.Thing("BallModel", ball, Vector3.zero);
        ballModel.AddComponent<MeshRenderer>();
        ballModel.AddComponent<BallTurn>();

        // Kicker: runs up on each new turn and stops at the moment of contact (animation event
        // OnClimax) until the ball is shot.
        GameObject kicker = Ui.Thing("Kicker", null, new Vector3(0, 0, -21f));
        kicker.AddComponent<MoveAxis>();
        GameObject kickerModel = Ui.Thing("KickerModel", kicker, new Vector3(0, 0, -1f));
        kickerModel.AddComponent<SkinnedMeshRenderer>();
        Animator kickAnim = kickerModel.AddComponent<Animator>();
        kickAnim.AddEvent("Kick", "OnClimax", 0.5f);
        kickerModel.AddComponent<AnimController>();
        kickerModel.AddComponent<AnimEvents>();
        triggerShot.anim = kickAnim;
        MuteControl mute = kicker.AddComponent<MuteControl>();
        mute.anim = kickAnim;

        // Skins of keeper and wall (materials shared by their renderers).
        Material keeperWear = new Material { name = "KeeperWear" };
        Material gloves = new Material { name = "Gloves" };
        Material wallWear = new Material { name = "WallWear" };

        GameObject keeper = Ui.Thing("GoalKeeper", null, Vector3.zero);
        keeper.AddComponent<GoalKeeper>();
        keeper.AddComponent<GoalKeeperLevel>();
        GameObject keeperBody = Ui.Thing("KeeperBody", keeper, new Vector3(0, 0.95f, -0.4f));
        keeperBody.AddComponent<BoxCollider>().isTrigger = true;
        keeperBody.AddComponent<GoalKeeperHorizontalFly>();
        SkinnedMeshRenderer keeperRenderer = Ui.Thing("KeeperModel", keeperBody, Vector3.zero).AddComponent<SkinnedMeshRenderer>();
        keeperRenderer.materials = new[] { keeperWear, gloves };
        HideGoalKeeper hideKeeper = keeper.AddComponent<HideGoalKeeper>();
        hideKeeper.renderers = new List<SkinnedMeshRenderer> { keeperRenderer };
        hideKeeper.colliders = new List<GameObject> { keeperBody };
        GoalKeeperSetter skins = keeper.AddComponent<GoalKeeperSetter>();
        skins.wearGoalKeeperMat = keeperWear;
        skins.glovesMat = gloves;
        skins.wearWallMat = wallWear;
        skins.wearSkins = new List<Texture>();
        skins.glovesSkins = new List<Texture>();
        for (int i = 1; i <= 7; i++)
        {
            skins.wearSkins.Add(new Texture2D { name = "Wear" + i });
            skins.glovesSkins.Add(new Texture2D { name = "Gloves" + i });
        }

        GameObject wall = Ui.Thing("Wall", null, new Vector3(0, 0.9f, -9f));
        wall.AddComponent<BoxCollider>().isTrigger = true;
        wall.AddComponent<Wall>();
        wall.AddComponent<JumpCaster>();
        GameObject wallModels = Ui.Thing("WallModels", wall, Vector3.zero);
        wallModels.AddComponent<Animator>();
        wallModels.AddComponent<WallAnim>();
        RandomWallModel wallModel = wallModels.AddComponent<RandomWallModel>();
        wallModel.models = new List<GameObject>();
        for (int i = 1; i <= 3; i++)
        {
            GameObject model = Ui.Thing("WallModel" + i, wallModels, Vector3.zero);
            model.AddComponent<SkinnedMeshRenderer>().material = wallWear;
            wallModel.models.Add(model);
        }

        GameObject goal = Ui.Thing("Goal", null, Vector3.zero);
        goal.AddComponent<GoalDetermine>();
        Ui.Thing("PostLeft", goal, new Vector3(-3.66f, 1.22f, 0)).AddComponent<MeshRenderer>();
        Ui.Thing("PostRight", goal, new Vector3(3.66f, 1.22f, 0)).AddComponent<MeshRenderer>();
        Ui.Thing("Crossbar", goal, new Vector3(0, 2.44f, 0)).AddComponent<MeshRenderer>();
        Ui.Thing("Net", goal, new Vector3(0, 1.22f, 1.5f)).AddComponent<MeshRenderer>();

        // Boxes of box levels are placed here (BoxManager instantiates LevelInfo.boxesPrefab).
        GameObject boxesPos = Ui.Thing("BoxesSpot", null, Vector3.zero);
        boxesPos.AddComponent<BoxManager>().boxesPos = boxesPos.transform;

        // What LaserFromCam's ray hits: the goal plane, wide and tall.
        GameObject aimPlane = Ui.Thing("AimPlane", null, Vector3.zero);
        aimPlane.layer = AimLayer;
        aimPlane.transform.localScale = new Vector3(60f, 40f, 0.01f);
        aimPlane.AddComponent<BoxCollider>().isTrigger = true;
        GameObject aimTarget = Ui.Thing("AimTarget", null, new Vector3(0, 1.22f, 0));

        // Main camera: CameraManager places it each turn.
        GameObject cameraGo = Ui.Thing("MainCamera", null, new Vector3(0, 3f, -45f));
        cameraGo.tag = "MainCamera";
        Camera cam = cameraGo.AddComponent<Camera>();
        cameraGo.transform.LookAt(new Vector3(0, 1.22f, 0));
        cameraGo.AddComponent<CameraManager>();
        ShakeGO shake = cameraGo.AddComponent<ShakeGO>();
        shake.duration = 0.5f;
        shake.magnitude = 0.05f;
        LaserFromCam laser = cameraGo.AddComponent<LaserFromCam>();
        laser.cam = cam;
        laser.mask = 1 << AimLayer;
        laser.target = aimTarget.transform;
        GameObject swipeLine = Ui.Thing("SwipeLine", cameraGo, Vector3.zero);
        swipeLine.AddComponent<LineRenderer>();
        DrawLine drawLine = swipeLine.AddComponent<DrawLine>();
        drawLine.thisCamera = cam;
        drawLine.startWidth = 0.05f;
        drawLine.endWidth = 0.01f;

        // Sounds.
        GameObject audio = Ui.Thing("Audio", null, Vector3.zero);
        GameObject music = Ui.Thing("StadiumMusic", audio, Vector3.zero);
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "stadium-music" };
        music.AddComponent<MusicSetter>();
        music.AddComponent<PlayOnEnable>();
        GameObject crowd = Ui.Thing("Audience", audio, Vector3.zero);
        Ui.Sound(crowd);
        AudienceAudio audience = crowd.AddComponent<AudienceAudio>();
        audience.clipGood = new AudioClip { name = "crowd-cheer" };
        audience.clipEvil = new AudioClip { name = "crowd-boo" };

        // ---- UI ----
        GameObject hud = Ui.Node("Hud", null);
        HudSetter hudSetter = hud.AddComponent<HudSetter>();
        hudSetter.clock = clock;

        GameObject inGame = Ui.Node("InGame", hud);
        // Beside InGame, which the start offer hides, so it hears the first turn's preparation.
        Ui.Label("Distance", hud).gameObject.AddComponent<DistanceSetter>();
        GameObject timeLabel = Ui.Picture("TimeLabel", inGame).gameObject;
        hudSetter.timeLabel = timeLabel;
        hudSetter.time = Ui.Label("Time", timeLabel);
        GameObject shotsLabel = Ui.Picture("ShotsLabel", inGame).gameObject;
        hudSetter.shootsLabel = shotsLabel;
        hudSetter.shoots = Ui.Label("Shots", shotsLabel);
        hudSetter.score = Ui.Label("Score", inGame, "0");
        hudSetter.starsProgress = new List<Image>();
        for (int i = 1; i <= 3; i++)
        {
            hudSetter.starsProgress.Add(Ui.Picture("StarFill" + i, Ui.Node("StarBar" + i, inGame)));
        }
        Ui.Button("Pause", inGame, hudSetter.Pause);
        GameObject swipeHint = Ui.Label("SwipeHint", inGame, "Swipe or tap the goal to shoot").gameObject;
        swipeHint.SetActive(false);
        mute.control = swipeHint;
        Text targetInGoal = Ui.Label("TargetInGoal", inGame);
        Text targetOutGoal = Ui.Label("TargetOutGoal", inGame);
        Text targetMoving = Ui.Label("TargetMoving", inGame);
        GameObject goalFx = Ui.Label("GoalFx", inGame, "GOAL!").gameObject;
        goalFx.SetActive(false);
        GameObject goalSound = Ui.Thing("GoalAudio", audio, Vector3.zero);
        Ui.Sound(goalSound);
        goalSound.AddComponent<GoalAudio>().goalFx = goalFx;

        // Pop-ups, each hidden again by its own TimeEvent.
        GameObject popups = Ui.Node("Popups", hud);
        PlusScore plusScore = popups.AddComponent<PlusScore>();
        plusScore.label = Ui.Label("PlusScore", popups);
        plusScore.label.gameObject.SetActive(false);
        Ui.HideAfter(plusScore.label.gameObject, 1f).OnTimeEnd.AddListener(hudSetter.SetScore);

        RewardMsg rewardMsg = popups.AddComponent<RewardMsg>();
        rewardMsg.parent = Ui.Node("RewardMsg", popups, false);
        rewardMsg.icon = Ui.Picture("RewardIcon", rewardMsg.parent);
        rewardMsg.amountText = Ui.Label("RewardAmount", rewardMsg.parent);
        Ui.HideAfter(rewardMsg.parent, 1.5f);

        QuestSetterInGame questInGame = popups.AddComponent<QuestSetterInGame>();
        questInGame.questObject = Ui.Node("QuestPopup", popups, false);
        questInGame.icon = Ui.Picture("QuestIcon", questInGame.questObject);
        questInGame.questName = Ui.Label("QuestName", questInGame.questObject);
        questInGame.progressBar = Ui.Picture("QuestBar", questInGame.questObject);
        questInGame.barAmount = Ui.Label("QuestProgress", questInGame.questObject);
        Ui.HideAfter(questInGame.questObject, 2f);

        // Pause panel, with the settings a player may change in play (precision mode).
        GameObject pause = Ui.Node("PausePanel", hud, false);
        hudSetter.pausePanel = pause;
        Ui.Label("PauseTitle", pause, "PAUSE");
        Ui.Button("Resume", pause, hudSetter.Return);
        Ui.Button("Menu", pause, hudSetter.Menu);
        Ui.Button("Restart", pause, hudSetter.Restart);
        MapScene.SettingsToggles(pause, "Music", "Sound", "Precision");

        // Win panel.
        GameObject win = Ui.Node("WinPanel", hud, false);
        hudSetter.winPanel = win;
        Ui.Label("WinTitle", win, "LEVEL COMPLETE");
        StarSound starSound = win.AddComponent<StarSound>();
        starSound.good = Ui.Sound(Ui.Thing("StarGood", win, Vector3.zero));
        starSound.evil = Ui.Sound(Ui.Thing("StarBad", win, Vector3.zero));
        hudSetter.starsWin = Stars("WinStar", win);
        foreach (Toggle star in hudSetter.starsWin)
            star.onValueChanged.AddListener(on => starSound.PlaySound(star));
        hudSetter.targetsWin = StarTargets("WinGoal", win);
        hudSetter.rewardSC = Ui.Label("WinCoins", Ui.Node("WinCoinsReward", win));
        hudSetter.rewardHC = Ui.Label("WinHardCoins", Ui.Node("WinHardCoinsReward", win));
        hudSetter.rewardTickets = Ui.Label("WinTickets", Ui.Node("WinTicketsReward", win));
        Ui.Button("WinMenu", win, hudSetter.Menu);
        Ui.Button("WinRestart", win, hudSetter.Restart);

        // Lose panel.
        GameObject lose = Ui.Node("LosePanel", hud, false);
        hudSetter.losePanel = lose;
        lose.AddComponent<ShowCustomAd>();
        Ui.Label("LoseTitle", lose, "LEVEL FAILED");
        hudSetter.starsLose = Stars("LoseStar", lose);
        hudSetter.targetsLose = StarTargets("LoseGoal", lose);
        Button lifeVideo = Ui.Button("WatchVideoLife", lose);
        lifeVideo.gameObject.AddComponent<LivesReward>();
        hudSetter.liveButton = lifeVideo;
        Ui.Button("LoseMenu", lose, hudSetter.Menu);
        Ui.Button("LoseRestart", lose, hudSetter.Restart);

        // Offer on running out: a video for more shots or time, else the lose panel.
        GameObject extraPanel = Ui.Node("ExtraPanel", hud, false);
        hudSetter.extraRewardPanel = extraPanel;
        ExtraReward extra = extraPanel.AddComponent<ExtraReward>();
        extra.title = Ui.Label("ExtraTitle", extraPanel);
        extra.extraAmountText = Ui.Label("ExtraAmount", extraPanel);
        extra.extraTypeText = Ui.Label("ExtraType", extraPanel);
        extra.msg = Ui.Label("ExtraMsg", extraPanel);
        extra.rewardButton = Ui.Button("WatchVideoMore", extraPanel);
        extra.continueButton = Ui.Button("GiveUp", extraPanel);
        extra.hud = hudSetter;
        extra.gm = gm;

        // Offer at the start: a video for extra shots or time; open when the scene loads.
        GameObject startPanel = Ui.Node("StartPanel", hud);
        ExtraVideoRewardInGame startOffer = startPanel.AddComponent<ExtraVideoRewardInGame>();
        startOffer.currentAmountText = Ui.Label("StartAmount", startPanel);
        startOffer.currentLabel = Ui.Picture("StartIcon", startPanel);
        startOffer.extraAmountText = Ui.Label("StartExtraAmount", startPanel);
        startOffer.extraTypeText = Ui.Label("StartExtraType", startPanel);
        startOffer.infoText = Ui.Label("StartInfo", startPanel);
        startOffer.rewardButton = Ui.Button("WatchVideoExtra", startPanel);
        startOffer.cancelButton = Ui.Button("NoThanks", startPanel);
        startOffer.inGamePanel = inGame;
        startOffer.gm = gm;
        startOffer.clock = clock;

        // Story panels shown in play: the control tip of the first level.
        StoryManager stories = hud.AddComponent<StoryManager>();
        stories.stories = new List<StoryManager.Story> { Ui.Story("ChangeControl", Ui.Node("ChangeControlStory", hud, false), "ChangeControlText", 200) };

        GameObject loading = Ui.Node("LoadingPanel", hud, false);
        hudSetter.loadingPanel = loading;
        Ui.Label("Loading", loading, "Loading...");

        // ---- Stadium and targets ----
        GameObject stadium = Ui.Thing("Stadium", null, Vector3.zero);
        StadioSetter stadio = stadium.AddComponent<StadioSetter>();
        stadio.stadios = new List<GameObject>();
        stadio.fences = new List<GameObject>();
        for (int i = 1; i <= 4; i++)
        {
            GameObject stand = Ui.Thing("Stands" + i, stadium, Vector3.zero);
            stand.AddComponent<MeshRenderer>();
            stadio.stadios.Add(stand);

            Material boards = new Material { name = "Boards" + i };
            GameObject fence = Ui.Thing("Fences" + i, stadium, new Vector3(0, 0.5f, 6f));
            fence.AddComponent<MeshRenderer>().material = boards;
            fence.AddComponent<ChangeFences>().mat = boards;
            stadio.fences.Add(fence);
        }
        GameObject fx = Resources.Load<GameObject>(Prefabs.TargetFx);
        // Targets in the goal: the four corners of the mouth, 0.1 m in front of the line.
        stadio.dianasInGoal = Targets("TargetsInGoal", stadium, targetInGoal, fx,
            ("TargetTopLeft", "top left", new Vector3(-2.6f, 1.9f, -0.1f)),
            ("TargetTopRight", "top right", new Vector3(2.6f, 1.9f, -0.1f)),
            ("TargetLowLeft", "low left", new Vector3(-2.6f, 0.6f, -0.1f)),
            ("TargetLowRight", "low right", new Vector3(2.6f, 0.6f, -0.1f)));
        // Targets beside and above the goal: a shot there misses the goal.
        stadio.dianasOutGoal = Targets("TargetsOutGoal", stadium, targetOutGoal, fx,
            ("TargetOutLeft", "left of the goal", new Vector3(-4.8f, 1.2f, -0.1f)),
            ("TargetOutRight", "right of the goal", new Vector3(4.8f, 1.2f, -0.1f)),
            ("TargetOutTop", "above the goal", new Vector3(0, 3.4f, -0.1f)));
        // "Moving" targets (their tween animates nothing here): between the corners.
        stadio.dianasInMovement = Targets("TargetsMoving", stadium, targetMoving, fx,
            ("TargetMidLeft", "middle left", new Vector3(-2.2f, 1.3f, -0.1f)),
            ("TargetMidRight", "middle right", new Vector3(2.2f, 1.3f, -0.1f)));
    }

    static List<Toggle> Stars(string name, GameObject parent)
    {
        var stars = new List<Toggle>();
        for (int i = 1; i <= 3; i++)
        {
            Toggle star = Ui.Toggle(name + i, parent);
            star.interactable = false;      // shows a star; not for clicking
            stars.Add(star);
        }
        return stars;
    }

    // Star score lines of the result panels: child 0 the check image, then the text.
    static List<GameObject> StarTargets(string name, GameObject parent)
    {
        var targets = new List<GameObject>();
        for (int i = 1; i <= 3; i++)
        {
            GameObject line = Ui.Node(name + i, parent, false);
            Ui.Picture(name + "Check" + i, line);
            Ui.Label(name + "Text" + i, line);
            targets.Add(line);
        }
        return targets;
    }

    /// <summary>
    /// A group of targets (DianaScore), one shown at a time (RandomDiana). Each names where it
    /// is on the label when shown, so a player without a view of the pitch knows where to aim.
    /// Group and targets start hidden; StadioSetter shows the groups the level uses.
    /// </summary>
    static GameObject Targets(string name, GameObject parent, Text label, GameObject fx, params (string name, string where, Vector3 position)[] spots)
    {
        GameObject group = Ui.Thing(name, parent, Vector3.zero);
        group.SetActive(false);
        RandomDiana random = group.AddComponent<RandomDiana>();
        random.dianas = new List<GameObject>();
        foreach (var spot in spots)
        {
            GameObject target = Ui.Thing(spot.name, group, spot.position);
            target.SetActive(false);
            target.transform.localScale = new Vector3(0.8f, 0.8f, 0.1f);
            target.AddComponent<BoxCollider>();
            target.AddComponent<MeshRenderer>();
            Ui.Sound(target);
            DianaScore diana = target.AddComponent<DianaScore>();
            diana.score = 50;
            diana.fxPrefab = fx;
            string where = spot.where;
            target.AddComponent<OnEnablePlay>().OnEnableThis.AddListener(() => label.text = "Target: " + where);
            random.dianas.Add(target);
        }
        return group;
    }
}
