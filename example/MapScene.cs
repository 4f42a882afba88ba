/*
 * Builds every object of the Map scene in code: a sentence reader, the music player, a 3D showcase
 * away from the canvas, then each canvas section in a fixed order. Later sections rely on the
 * static fields set by earlier ones. Customize reads the showcase camera and points, QuestPanel
 * finishes the QuestHelper made in MapButtons, Shop places the tickets panel inside the prize
 * wheel screen, and Hints copies the shop panels. Buttons built before their panels, in Wallet and
 * MapButtons, read those fields only when clicked. Build ends by listing every panel, hint and
 * story that stops the map from opening the pre-game panel by itself.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The "Map" scene: level map, wallet, pre-game panel, shop, customize screen with its 3D
/// showcase, prize wheel, quests, settings, stories, hints and messages, wired as the scene would
/// wire the scripts.
/// </summary>
public static class MapScene
{
    // Panels that buttons built before them open or that later parts list (set while building).
    static GameObject livesPanel, coinsPanel, hardCoinsPanel, ticketsPanel;
    static GameObject preGamePanel, questPanel, settingsPanel, customizeScreen, rouletteScreen;
    static GameObject showcaseModels;
    /// <summary>
    /// Set by Showcase; Customize reads its camera and its first three points by index, so Showcase
    /// must run first.
    /// </summary>
    static CamPointsManager camPoints;
    /// <summary>
    /// Created in MapButtons without a panel; QuestPanel gives it the quest panel afterwards, so
    /// MapButtons must come before QuestPanel.
    /// </summary>
    static QuestHelper questHelper;
    /// <summary>
    /// Loaded in LevelMap and handed to StarsSetter in Wallet, which is why LevelMap is built
    /// before Wallet.
    /// </summary>
    static List<LevelInfo> events;

    public static void Build()
    {
        new GameObject("SentencesReader").AddComponent<SentencesReader>();

        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicSetter>();
        music.AddComponent<PlayOnEnable>();

        // Built before the canvas because Customize, further down, needs camPoints and
        // showcaseModels to be set already.
        Showcase();

        GameObject canvas = Ui.Node("Canvas", null);
        ScrollSetter scroll = LevelMap(canvas);
        // Its add buttons read coinsPanel, hardCoinsPanel, livesPanel, ticketsPanel and
        // rouletteScreen only when tapped. Those fields are filled later by Roulette and Shop,
        // before any tap can happen.
        Wallet(canvas);
        MapButtons(canvas);
        PreGame(canvas);
        QuestPanel(canvas);
        Settings(canvas);
        Customize(canvas);
        Roulette(canvas);
        // Must follow Roulette: the tickets panel is created as a child of rouletteScreen.
        Shop(canvas);
        // Must follow Shop: PanelManager copies the four shop panel references at the moment Hints
        // runs.
        GameObject[] hints = Hints(canvas);
        List<GameObject> stories = Stories(canvas);
        Messages(canvas);

        // The map opens the last level's pre-game panel unless one of these is up.
        scroll.dontOpenWithThisPanels.AddRange(new[] { preGamePanel, questPanel, settingsPanel, customizeScreen, rouletteScreen, livesPanel, coinsPanel, hardCoinsPanel, ticketsPanel });
        // Hint and story panels block the auto-open too, so a hint or story showing on arrival
        // keeps the pre-game panel shut.
        scroll.dontOpenWithThisPanels.AddRange(hints);
        scroll.dontOpenWithThisPanels.AddRange(stories);
    }

    // ---------------------------------------------------------------- small helpers

    // A label shown for a moment (hidden again by its TimeEvent), inactive at start.
    static Text Flash(string name, GameObject parent, string text, float seconds)
    {
        Text label = Ui.Label(name, parent, text);
        Ui.HideAfter(label.gameObject, seconds);
        // Turned off only after the hide timer is attached, so the label starts hidden and appears
        // only when a setter switches it on.
        label.gameObject.SetActive(false);
        return label;
    }

    static GameObject Panel(string name, GameObject parent)
    {
        // A picture used as the panel background, inactive until some button sets it active.
        GameObject panel = Ui.Picture(name, parent).gameObject;
        panel.SetActive(false);
        return panel;
    }

    static Button Close(string name, GameObject panel)
    {
        // The lambda captures this panel, so the button always hides the panel it was built on,
        // whatever its name.
        return Ui.Button(name, panel, () => panel.SetActive(false));
    }

    // A button with a caption under it.
    static Button Captioned(string name, GameObject parent, string caption, UnityAction onClick)
    {
        Button button = Ui.Button(name, parent, onClick);
        // The caption is made a child of the button, so it moves and hides with it.
        Ui.Label(name + "Text", button.gameObject, caption);
        return button;
    }

    static Material Mat(string name)
    {
        return new Material { name = name };
    }

    // A small trigger box: what the wheel's markers and sectors touch.
    static void Pin(GameObject go)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        // A 60-unit cube, large enough for the markers' boxes to overlap it; only trigger contacts
        // are used, no solid collisions.
        box.size = new Vector3(60f, 60f, 60f);
        box.isTrigger = true;
    }

    // ---------------------------------------------------------------- 3D showcase (customize)

    static void Showcase()
    {
        GameObject root = Ui.Thing("Showcase", null, new Vector3(0f, 0f, 100f));
        GameObject cam = Ui.Thing("ShowcaseCamera", root, new Vector3(0f, 1.2f, -3f));
        cam.AddComponent<Camera>();

        // The camera moves between the points below at speed 5. The list order matters: Customize
        // takes point 0 for kits, 1 for boots and 2 for the ball.
        CamPointsManager points = root.AddComponent<CamPointsManager>();
        camPoints = points;
        points.cam = cam.transform;
        points.speed = 5f;
        points.points = new List<Transform>
        {
            Ui.Thing("CamPointKit", root, new Vector3(0f, 1.2f, -3f)).transform,
            Ui.Thing("CamPointBoots", root, new Vector3(0f, 0.3f, -2f)).transform,
            Ui.Thing("CamPointBall", root, new Vector3(1f, 0.4f, -2f)).transform,
        };

        // Shown with the customize screen (its SincronizeEnable).
        showcaseModels = Ui.Thing("ShowcaseModels", root, Vector3.zero);
        // Hidden until the customize screen opens, because SincronizeEnable on that screen mirrors
        // its active state onto this object.
        showcaseModels.SetActive(false);

        GameObject player = Ui.Thing("Player", showcaseModels, Vector3.zero);
        SoccerPlayerSetter playerSetter = player.AddComponent<SoccerPlayerSetter>();
        playerSetter.bootsMat = Mat("PlayerBoots");
        playerSetter.wearMat = Mat("PlayerKit");
        // Both materials go on one renderer, kit first, then boots, the same objects the setter
        // changes.
        player.AddComponent<SkinnedMeshRenderer>().materials = new[] { playerSetter.wearMat, playerSetter.bootsMat };

        // The boots carousel: one material a boot around the axis, one boot per step of angle.
        GameObject axis = Ui.Thing("BootsAxis", showcaseModels, new Vector3(0f, 0.3f, 0f));
        ShowcaseSetter showcase = root.AddComponent<ShowcaseSetter>();
        showcase.axis = axis.transform;
        showcase.bootMats = new List<Material>();
        showcase.bootSkins = new List<Texture>();
        // One skin per entry in GuiManager.boots; the carousel size follows that list.
        foreach (BootInfo boots in GuiManager.boots)
            showcase.bootSkins.Add(boots.skin);
        // Angle between neighbouring boots: for 8 skins, 360 / 8 = 45 degrees a step.
        showcase.angle = 360f / showcase.bootSkins.Count;
        // At 360 degrees a second, a 45-degree step takes an eighth of a second.
        showcase.speed = 360f;      // degrees a second: a step turns in well under a second
        for (int i = 0; i < showcase.bootSkins.Count; i++)
        {
            Material mat = Mat("ShowcaseBoots" + (i + 1));
            showcase.bootMats.Add(mat);
            // Each boot sits 0.5 from the axis, rotated -angle·i about z. With 4 boots, i = 0
            // gives (0, 0.5, 0) and i = 1 gives (0.5, 0, 0).
            Vector3 at = Quaternion.Euler(0f, 0f, -showcase.angle * i) * new Vector3(0f, 0.5f, 0f);
            Ui.Thing("ShowcaseBoots" + (i + 1), axis, at).AddComponent<MeshRenderer>().material = mat;
        }

        GameObject ball = Ui.Thing("Ball", showcaseModels, new Vector3(1f, 0.1f, 0f));
        BallSetter ballSetter = ball.AddComponent<BallSetter>();
        ballSetter.mats = new List<Material> { Mat("Ball"), Mat("BallHD") };
        // The renderer gets the same two materials, in the same order, that BallSetter holds.
        ball.AddComponent<MeshRenderer>().materials = ballSetter.mats.ToArray();
        FxParticleSetter fx = ball.AddComponent<FxParticleSetter>();
        fx.fxs = new List<GameObject>();
        // One effect object per name of BallInfo.Effects, in the enum's declared order, each a
        // child of the ball.
        foreach (string effect in System.Enum.GetNames(typeof(BallInfo.Effects)))
            fx.fxs.Add(Ui.Thing("Fx" + effect, ball, Vector3.zero));
    }

    // ---------------------------------------------------------------- level map

    static ScrollSetter LevelMap(GameObject canvas)
    {
        GameObject map = Ui.Node("LevelMap", canvas);
        GameObject viewport = Ui.Node("MapViewport", map);
        ((RectTransform)viewport.transform).sizeDelta = new Vector2(1080f, 1920f);
        GameObject content = Ui.Node("MapContent", viewport);

        // Every LevelInfo asset under Resources "Events"; the list is also kept in the static
        // field for the stars counter.
        events = new List<LevelInfo>(Resources.LoadAll<LevelInfo>("Events"));
        List<LevelSetter> levelSetters = new List<LevelSetter>();
        List<LevelSetter> eventSetters = new List<LevelSetter>();
        List<LevelInfo> placed = new List<LevelInfo>();
        int row = 0;
        // Local function that places an event at most once: the placed list drops duplicates. Each
        // call takes the next row from the shared row counter.
        void PlaceEvent(LevelInfo e)
        {
            if (placed.Contains(e))
                return;
            placed.Add(e);
            // Event buttons are numbered in placement order, Event1, Event2 and so on, and all get
            // index 0; only the LevelInfo tells them apart.
            eventSetters.Add(LevelButton("Event" + placed.Count, content, 0, e, row++, true));
        }
        for (int i = 0; i < LevelManager.levels.Count; i++)
        {
            LevelInfo level = LevelManager.levels[i];
            // Row and button number both advance with each level, so level i + 1 sits on row i
            // plus the event rows placed before it.
            levelSetters.Add(LevelButton("Level" + (i + 1), content, i, level, row++, false));
            // An event sits on the map right after the level that unlocks it.
            foreach (LevelInfo unlocked in level.unlockLevels)
            {
                // Only unlocked levels that are in the events list are placed here; an event
                // unlocked by two levels stays after the first one.
                if (events.Contains(unlocked))
                    PlaceEvent(unlocked);
            }
        }
        // Events that no level unlocks are appended after the last level; events placed already
        // are skipped.
        foreach (LevelInfo e in events)
            PlaceEvent(e);
        ((RectTransform)content.transform).sizeDelta = new Vector2(1080f, 250f * row + 600f);

        ScrollRect scroll = map.AddComponent<ScrollRect>();
        scroll.content = (RectTransform)content.transform;
        scroll.viewport = (RectTransform)viewport.transform;
        ScrollSetter scrollSetter = map.AddComponent<ScrollSetter>();
        // ScrollSetter gets all level buttons first and then all event buttons, not the row order
        // of the map.
        scrollSetter.levels.AddRange(levelSetters);
        scrollSetter.levels.AddRange(eventSetters);

        Button freePlay = Captioned("FreePlay", canvas, "Free play", null);
        // Free play always uses the one asset loaded from "Unlimited/Unlimited001".
        freePlay.gameObject.AddComponent<UnlimitedSetter>().level = Resources.Load<LevelInfo>("Unlimited/Unlimited001");

        MapVideoReward gift = Captioned("VideoGiftLives", canvas, "Video: +2 lives", null).gameObject.AddComponent<MapVideoReward>();
        gift.reward = MapVideoReward.rewards.lives;
        gift = Captioned("VideoGiftGold", canvas, "Video: +2 gold (3 stars)", null).gameObject.AddComponent<MapVideoReward>();
        gift.reward = MapVideoReward.rewards.hardCoins;
        // Only the gold gift sets a star requirement; the lives gift keeps its default.
        gift.requiredStars = 3;

        Text hint = Ui.Label("MapHint", canvas, "Tap a level to play");
        // The blinker lives on the map object but toggles the hint label, which sits on the
        // canvas.
        map.AddComponent<BlinkerTicTac>().item = hint.gameObject;
        return scrollSetter;
    }

    // A level button as LevelSetter reads it: Image + Button, its first Text the number, the star
    // toggles under one group, and for events a Mask and a DOTweenAnimation next to the stars.
    static LevelSetter LevelButton(string name, GameObject content, int index, LevelInfo level, int row, bool isEvent)
    {
        Button button = Ui.Button(name, content);
        ((RectTransform)button.transform).anchoredPosition = new Vector2(isEvent ? 300f : 0f, -150f - 250f * row);
        // Only level buttons get a number label.
        if (!isEvent)
            Ui.Label(name + "Num", button.gameObject);
        GameObject stars = Ui.Node(name + "Stars", button.gameObject);
        // Three star toggles under one node, the group LevelSetter reads.
        for (int s = 1; s <= 3; s++)
            Ui.Toggle(name + "Star" + s, stars);
        if (isEvent)
        {
            // The "NEW!" label carries the Mask for events.
            Ui.Label(name + "New", button.gameObject, "NEW!").gameObject.AddComponent<Mask>();
            Ui.Node(name + "Pulse", button.gameObject).AddComponent<DOTweenAnimation>();
        }

        LevelSetter setter = button.gameObject.AddComponent<LevelSetter>();
        // Level buttons carry their position in LevelManager.levels; events carry 0.
        setter.index = index;
        setter.level = level;
        return setter;
    }

    // ---------------------------------------------------------------- wallet

    static void Wallet(GameObject canvas)
    {
        GameObject bar = Ui.Node("TopBar", canvas);

        Text coins = Ui.Label("Coins", bar, "0");
        // The gain flash sits beside the counter and hides again after 1 second.
        coins.gameObject.AddComponent<CoinsSetter>().extraCoins = Flash("CoinsGain", bar, "", 1f);
        Ui.Button("AddCoins", bar, () => coinsPanel.SetActive(true));

        Text hardCoins = Ui.Label("HardCoins", bar, "0");
        hardCoins.gameObject.AddComponent<HardCoinsSetter>().extraCoins = Flash("HardCoinsGain", bar, "", 1f);
        Ui.Button("AddHardCoins", bar, () => hardCoinsPanel.SetActive(true));

        Text lives = Ui.Label("Lives", bar, "0");
        // The lives counter has its own ClockManager, 20 minutes, saved under "livesClock".
        ClockManager clock = lives.gameObject.AddComponent<ClockManager>();
        clock.saveKey = "livesClock";
        clock.mins = 20;
        lives.gameObject.AddComponent<LivesSetter>();
        Ui.Button("AddLives", bar, () => livesPanel.SetActive(true));

        Text tickets = Ui.Label("Tickets", bar, "0");
        tickets.gameObject.AddComponent<TicketSetter>();
        Ui.Button("AddTickets", bar, () =>
        {
            // The tickets panel is a child of the wheel screen, so the screen is turned on too, or
            // the panel would stay hidden under an inactive parent.
            rouletteScreen.SetActive(true);
            ticketsPanel.SetActive(true);
        });

        // Stars counting receives the event list loaded in LevelMap.
        Ui.Label("Stars", bar, "0").gameObject.AddComponent<StarsSetter>().events = events;
    }

    static void MapButtons(GameObject canvas)
    {
        GameObject bar = Ui.Node("BottomBar", canvas);
        // The shop button opens the gold panel directly.
        Captioned("ShopButton", bar, "Shop", () => hardCoinsPanel.SetActive(true));
        Captioned("RouletteButton", bar, "Prize wheel", () => rouletteScreen.SetActive(true));
        Captioned("CustomizeButton", bar, "Customize", () => customizeScreen.SetActive(true));

        Button quests = Captioned("QuestsButton", bar, "Quests", () => questPanel.SetActive(true));
        QuestHelper helper = quests.gameObject.AddComponent<QuestHelper>();
        // The "!" alert is a child of the quests button.
        helper.questAlert = Ui.Label("QuestAlert", quests.gameObject, "!").gameObject;
        questHelper = helper;   // its questPanel is set when the panel is built

        Captioned("SettingsButton", bar, "Settings", () => settingsPanel.SetActive(true));
    }

    // ---------------------------------------------------------------- pre-game panel

    static void PreGame(GameObject canvas)
    {
        GameObject root = Ui.Node("PreGame", canvas);
        // The setter sits on the root, which stays active, while the panel it drives starts
        // hidden.
        PreGameSetter setter = root.AddComponent<PreGameSetter>();
        GameObject panel = preGamePanel = Panel("PreGamePanel", root);
        setter.panel = panel;

        setter.levelName = Ui.Label("LevelName", panel);
        GameObject starGroup = Ui.Node("PreStars", panel);
        StarSound starSound = starGroup.AddComponent<StarSound>();
        // Good and bad star sounds are two AudioSources under the star group.
        starSound.good = Ui.Sound(Ui.Node("StarGood", starGroup));
        starSound.evil = Ui.Sound(Ui.Node("StarBad", starGroup));
        setter.stars = new List<Toggle>();
        for (int i = 1; i <= 3; i++)
        {
            Toggle star = Ui.Toggle("PreStar" + i, starGroup);
            // The lambda captures each star, so StarSound knows which toggle changed; the new
            // value itself is ignored.
            star.onValueChanged.AddListener(on => starSound.PlaySound(star));
            setter.stars.Add(star);
        }
        setter.targets = Ui.Label("Targets", panel);
        setter.rewardSC = Ui.Label("RewardCoins", Ui.Picture("RewardCoinsRow", panel, "UIReferences/billetes").gameObject);
        setter.rewardHC = Ui.Label("RewardHardCoins", Ui.Picture("RewardHardCoinsRow", panel, "UIReferences/balonoro").gameObject);
        setter.rewardTickets = Ui.Label("RewardTickets", Ui.Picture("RewardTicketsRow", panel, "UIReferences/reward").gameObject);
        setter.obtained = Ui.Label("Obtained", panel, "Rewards obtained").gameObject;

        // The video offer comes in a moment after the panel opens.
        setter.rewardMsg = Ui.Label("VideoOffer", panel, "Watch a video and play with extra shots or time!");
        setter.videoRewardButton = Captioned("PlayVideo", panel, "Play + video", setter.PlayVideoReward).gameObject;
        // One second after each enable of the panel, the offer text and the video button are
        // switched on.
        Ui.AfterEnable(panel, 1f, () =>
        {
            setter.rewardMsg.gameObject.SetActive(true);
            setter.videoRewardButton.SetActive(true);
        });

        Button play = Captioned("Play", panel, "Play", setter.PlayButton);
        Close("ClosePreGame", panel);
        // ShowWithLives on the root gets the Play button as its only object.
        root.AddComponent<ShowWithLives>().goes = new List<GameObject> { play.gameObject };

        Text loading = Ui.Label("Loading", root, "Loading...");
        // The loading label shows a custom ad; it starts hidden and is given to the setter to turn
        // on.
        loading.gameObject.AddComponent<ShowCustomAd>();
        loading.gameObject.SetActive(false);
        setter.loadingPanel = loading.gameObject;
    }

    // ---------------------------------------------------------------- quests

    static void QuestPanel(GameObject canvas)
    {
        questPanel = Panel("QuestPanel", canvas);
        // Finishes the QuestHelper made in MapButtons.
        questHelper.questPanel = questPanel;
        for (int i = 0; i < 3; i++)
        {
            string name = "Quest" + (i + 1);
            GameObject slot = Ui.Node(name, questPanel);
            QuestSetter setter = slot.AddComponent<QuestSetter>();
            // Slot i is cast from 0, 1 and 2, so the three rows map to the first three values of
            // QuestManager.slots.
            setter.slot = (QuestManager.slots)i;
            setter.icon = Ui.Picture(name + "Icon", slot);
            setter.questName = Ui.Label(name + "Name", slot);
            setter.progressBar = Ui.Picture(name + "Bar", slot);
            setter.barAmount = Ui.Label(name + "Progress", slot);
            setter.rewardIcon = Ui.Picture(name + "RewardIcon", slot);
            setter.rewardAmount = Ui.Label(name + "Reward", slot);
            setter.rewardButton = Ui.Button(name + "Claim", slot);
            setter.rewardTextButton = Ui.Label(name + "ClaimText", setter.rewardButton.gameObject);
            // The "NEW" flash hides itself 3 seconds after it is shown.
            setter.newLabel = Flash(name + "New", slot, "NEW", 3f).gameObject;
        }
        Close("CloseQuests", questPanel);
    }

    // ---------------------------------------------------------------- settings

    static void Settings(GameObject canvas)
    {
        settingsPanel = Panel("SettingsPanel", canvas);
        // The same helper builds the pause panel toggles in GamePlay, so both screens drive a
        // SettingsManager the same way.
        SettingsToggles(settingsPanel, "MusicToggle", "SoundToggle", "PrecisionToggle");
        Close("CloseSettings", settingsPanel);
    }

    // The settings toggles, also in GamePlay's pause panel; SettingsManager shows the saved values
    // when the panel opens.
    public static void SettingsToggles(GameObject panel, string music, string sound, string precision)
    {
        SettingsManager settings = panel.AddComponent<SettingsManager>();
        settings.musicToggle = Ui.Toggle(music, panel);
        // Each listener ignores the new value and calls the manager's change method, which works
        // out the rest itself.
        settings.musicToggle.onValueChanged.AddListener(on => settings.ChangeMusic());
        settings.fxToggle = Ui.Toggle(sound, panel);
        settings.fxToggle.onValueChanged.AddListener(on => settings.ChangeFx());
        settings.precisionToggle = Ui.Toggle(precision, panel);
        settings.precisionToggle.onValueChanged.AddListener(on => settings.ChangeMode());
    }

    // ---------------------------------------------------------------- customize

    static void Customize(GameObject canvas)
    {
        customizeScreen = Panel("CustomizeScreen", canvas);
        SelectionManager selection = customizeScreen.AddComponent<SelectionManager>();
        // Opening or closing this screen shows or hides the 3D showcase models with it.
        customizeScreen.AddComponent<SincronizeEnable>().go = showcaseModels;

        // Uses the showcase camera and points 0, 1 and 2 in the order Showcase listed them.
        selection.cam = camPoints.cam.GetComponent<Camera>();
        selection.pointWear = camPoints.points[0];
        selection.pointBoots = camPoints.points[1];
        selection.pointBall = camPoints.points[2];

        // Each tab is a pair: a button shown when the tab is off and a label shown when it is on;
        // SelectionManager swaps them.
        selection.wearOff = Ui.Button("KitsTab", customizeScreen, selection.SetWear).gameObject;
        selection.wearOn = Ui.Label("KitsTabOn", customizeScreen, "[Kits]").gameObject;
        selection.bootsOff = Ui.Button("BootsTab", customizeScreen, selection.SetBoots).gameObject;
        selection.bootsOn = Ui.Label("BootsTabOn", customizeScreen, "[Boots]").gameObject;
        selection.ballOff = Ui.Button("BallsTab", customizeScreen, selection.SetBall).gameObject;
        selection.ballOn = Ui.Label("BallsTabOn", customizeScreen, "[Balls]").gameObject;

        selection.nameLabel = Ui.Label("ItemName", Ui.Picture("ItemFrame", customizeScreen).gameObject);
        selection.descriptionLabel = Ui.Label("ItemDescription", customizeScreen);
        selection.icon = Ui.Picture("PowerIcon", customizeScreen);
        selection.amountPowerUp = Ui.Label("PowerAmount", customizeScreen);
        selection.stars = new List<GameObject>();
        for (int i = 1; i <= 3; i++)
            selection.stars.Add(Ui.Label("ItemStar" + i, customizeScreen, "*").gameObject);
        selection.light1 = Ui.Label("Light1", customizeScreen, "(glow)").gameObject;
        selection.light2 = Ui.Label("Light2", customizeScreen, "(glow)").gameObject;

        Ui.Button("PrevItem", customizeScreen, selection.Left);
        Ui.Button("NextItem", customizeScreen, selection.Right);

        Button buy = Ui.Button("Buy", customizeScreen, selection.Buy);
        selection.buyButton = buy.gameObject;
        selection.priceIcon = Ui.Picture("PriceIcon", buy.gameObject);
        selection.priceLabel = Ui.Label("Price", buy.gameObject);

        Button equip = Ui.Button("Equip", customizeScreen, selection.Equip);
        selection.equipButton = equip.gameObject;
        selection.equipLabel = Ui.Label("EquipLabel", equip.gameObject);

        Close("CloseCustomize", customizeScreen);
    }

    // ---------------------------------------------------------------- prize wheel

    const float WheelRadius = 300f;
    /// <summary>
    /// Spacing of the skin strip, used both for item positions and as MiniRoulette's maxPos.
    /// </summary>
    const float StripStep = 254f;

    static void Roulette(GameObject canvas)
    {
        rouletteScreen = Panel("RouletteScreen", canvas);
        RouletteManager manager = rouletteScreen.AddComponent<RouletteManager>();
        Ui.Sound(rouletteScreen);
        // RouletteReward shares the wheel screen with RouletteManager and fills the prize popup
        // built below.
        RouletteReward reward = rouletteScreen.AddComponent<RouletteReward>();

        // The ticket counter on the wheel screen uses a "TRIES:" prefix.
        Ui.Label("RouletteTickets", rouletteScreen).gameObject.AddComponent<TicketSetter>().prefix = "TRIES:";

        // The wheel: twelve sectors named by their index, each turned to its place, with a small
        // trigger box at the rim that the marker at the top touches when the sector is under it.
        GameObject wheel = Ui.Node("Wheel", rouletteScreen);
        // Wheel centre at y 400, so the marker at 400 + WheelRadius sits on the rim at the top.
        wheel.transform.localPosition = new Vector3(0f, 400f, 0f);
        manager.roulette = wheel.AddComponent<Roulette>();
        manager.roulettePrizes = new List<PrizeInfo>(Resources.LoadAll<PrizeInfo>("Prizes"));
        // Sector size follows the number of prize assets: 12 prizes give 30 degrees, which is also
        // the roulette's maxAngle.
        float sectorAngle = 360f / manager.roulettePrizes.Count;
        manager.roulette.maxAngle = sectorAngle;
        for (int i = 0; i < manager.roulettePrizes.Count; i++)
        {
            PrizeInfo prize = manager.roulettePrizes[i];
            // The label is named by its index, which is how a sector is found again. Its text is
            // the prize type, plus " x" and the amount when the amount is above 0.
            Text sector = Ui.Label(i.ToString(), wheel, prize.prizeType + (prize.amount > 0 ? " x" + prize.amount : string.Empty));
            // Sector i is turned by -sectorAngle·i: with 30 degrees, sector 3 sits at -90.
            sector.transform.localEulerAngles = new Vector3(0f, 0f, -sectorAngle * i);
            GameObject rim = Ui.Node("Rim", sector.gameObject);
            // The rim box is placed in the sector's own frame, 300 out, so it rotates with its
            // sector.
            rim.transform.localPosition = new Vector3(0f, WheelRadius, 0f);
            Pin(rim);
            Ui.Sound(rim);
        }

        GameObject marker = Ui.Node("Marker", rouletteScreen);
        // Straight above the wheel centre at the rim: 400 + 300 = 700.
        marker.transform.localPosition = new Vector3(0f, 400f + WheelRadius, 0f);
        Body(marker);
        manager.marker = marker.AddComponent<RouletterMarker>();
        marker.AddComponent<RouletteSound>();

        manager.spinButton = Captioned("Spin", rouletteScreen, "Spin (1 ticket), tap to stop", manager.SpinRoulette).gameObject;

        // The skin strip: twelve items a step apart that MiniRoulette slides right past the
        // marker in the middle (rest positions -5..6 steps); item names are their prize index.
        GameObject mini = Ui.Node("SkinWheel", rouletteScreen);
        mini.transform.localPosition = new Vector3(0f, -600f, 0f);
        manager.miniRouletteObject = mini;
        GameObject strip = Ui.Node("SkinStrip", mini);
        manager.miniRoulette = strip.AddComponent<MiniRoulette>();
        manager.miniRoulette.maxPos = StripStep;
        // With mid 6, the strip's centre is counted from item 6 of the twelve.
        manager.miniRoulette.mid = 6;
        for (int id = 0; id < 12; id++)
        {
            GameObject item = Ui.Node(id.ToString(), strip);
            // x = -254·(id - 5): id 0 sits at 1270, id 5 at 0 and id 11 at -1524.
            item.transform.localPosition = new Vector3(-StripStep * (id - 5), 0f, 0f);
            MiniRouletteItem skin = item.AddComponent<MiniRouletteItem>();
            skin.icon = Ui.Picture("SkinIcon", item);
            skin.starImages = new List<Image>();
            for (int s = 1; s <= 3; s++)
                skin.starImages.Add(Ui.Picture("SkinStar" + s, item, "UIReferences/check"));
            // The marker reads the name of the trigger's parent: the item.
            Pin(Ui.Node("SkinPin", item));
        }
        GameObject miniMarker = Ui.Node("SkinMarker", mini);
        Body(miniMarker);
        manager.miniMarker = miniMarker.AddComponent<RouletterMarker>();
        // The strip starts hidden; RouletteManager holds it as miniRouletteObject.
        mini.SetActive(false);

        GameObject popUp = Panel("PrizePopup", rouletteScreen);
        reward.popUpPanel = popUp;
        reward.icon = Ui.Picture("PrizeIcon", popUp);
        reward.description = Ui.Label("PrizeText", popUp);
        // The popup button opens the ticket shop and closes the popup.
        reward.rewardButton = Captioned("MoreTickets", popUp, "Get tickets", () =>
        {
            ticketsPanel.SetActive(true);
            popUp.SetActive(false);
        }).gameObject;
        OnEnablePlay sound = popUp.AddComponent<OnEnablePlay>();
        AudioSource fanfare = Ui.Sound(Ui.Node("PrizeSound", popUp));
        // The fanfare plays each time the popup is enabled.
        sound.OnEnableThis.AddListener(fanfare.Play);
        Close("ClosePrize", popUp);

        Close("CloseRoulette", rouletteScreen);
    }

    // A kinematic body with a trigger box: what the markers read the sectors with.
    static void Body(GameObject go)
    {
        // Unity sends trigger messages only when one side has a Rigidbody. Kinematic and no
        // gravity keep the marker where it is placed.
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        Pin(go);
    }

    // ---------------------------------------------------------------- shop

    static void Shop(GameObject canvas)
    {
        GameObject root = Ui.Node("Shop", canvas);
        ShopManager shop = root.AddComponent<ShopManager>();
        Ui.Sound(root);
        // A second ClockManager, 24 hours, saved under "fullLives24Clock", on the shop root.
        ClockManager clock = root.AddComponent<ClockManager>();
        clock.saveKey = "fullLives24Clock";
        clock.hours = 24;

        // The shop panels are stored both in the static fields, for earlier buttons and Hints, and
        // on ShopManager.
        livesPanel = Panel("LivesPanel", root);
        shop.livesPanel = livesPanel;
        Captioned("BuyLivesCoins", livesPanel, "10 lives: 7500 coins", shop.BuyLivesWithCoins);
        Captioned("BuyLivesHardCoins", livesPanel, "10 lives + 24h unlimited: 80 gold", shop.BuyLivesWithHardCoins);
        Captioned("VideoLives", livesPanel, "Video: +1 life", shop.VideoRewardLives);
        Close("CloseLives", livesPanel);

        coinsPanel = Panel("CoinsPanel", root);
        shop.coinsPanel = coinsPanel;
        Captioned("BuyCoinsHardCoins", coinsPanel, "1000 coins: 5 gold", shop.BuyCoinsWithHardCoins);
        Captioned("VideoCoins", coinsPanel, "Video: +100 coins", shop.VideoRewardCoins);
        Close("CloseCoins", coinsPanel);

        hardCoinsPanel = Panel("HardCoinsPanel", root);
        shop.hardCoinsPanel = hardCoinsPanel;
        // Each store button names a product code and the sentence index its price caption uses.
        StoreButton("BuyGold10", hardCoinsPanel, PurchaseIds.codes.hardCoins10, 46);
        StoreButton("BuyGold50", hardCoinsPanel, PurchaseIds.codes.hardCoins50, 47);
        StoreButton("BuyGold200", hardCoinsPanel, PurchaseIds.codes.hardCoins200, 48);
        Captioned("VideoHardCoins", hardCoinsPanel, "Video: +1 gold", shop.VideoRewardHardCoins);
        // HideInPlatform is set to hide this note on Android.
        Ui.Label("RestoreNote", hardCoinsPanel, "Restore purchases in the settings of your device.")
            .gameObject.AddComponent<HideInPlatform>().platform = HideInPlatform.platforms.Android;
        Close("CloseShop", hardCoinsPanel);

        // Tickets are sold on the prize wheel's screen (PanelManager arms the customize hint only there).
        ticketsPanel = Panel("TicketsPanel", rouletteScreen);
        shop.ticketsPanel = ticketsPanel;
        // TicketPrice adds a price label under each caption button, set to the matching price
        // kind.
        TicketPrice(Captioned("BuyTicketsCoins", ticketsPanel, "1 ticket, coins:", shop.BuyTicketsWithCoins), "TicketsPriceCoins", TicketsPriceSetter.prices.Coins);
        TicketPrice(Captioned("BuyTicketsHardCoins", ticketsPanel, "5 tickets, gold:", shop.BuyTicketsWithHardCoins), "TicketsPriceHardCoins", TicketsPriceSetter.prices.HardCoins);
        TicketPrice(Captioned("BuyTicketsHardCoins2", ticketsPanel, "10 tickets, gold:", shop.BuyTicketsWithHardCoins2), "TicketsPriceHardCoins2", TicketsPriceSetter.prices.HardCoins2);
        StoreButton("BuyTickets10", ticketsPanel, PurchaseIds.codes.tickets10, 49);
        Captioned("VideoTickets", ticketsPanel, "Video: +1 ticket", shop.VideoRewardTickets);
        Close("CloseTickets", ticketsPanel);
    }

    // A store product button; its caption shows the store's localized price in sentence `sentence`.
    static void StoreButton(string name, GameObject panel, PurchaseIds.codes code, int sentence)
    {
        // The product id is looked up once while building and captured by the click lambda.
        string id = PurchaseIds.GetProductByCode(code).id;
        Button button = Ui.Button(name, panel, () => InAppPurchaseManager.instance.BuyProduct(id));
        LocalizePriceTranslate price = Ui.Label(name + "Text", button.gameObject).gameObject.AddComponent<LocalizePriceTranslate>();
        price.code = code;
        // The price label uses sentence `sentence` and key "#PRICE#".
        price.index = sentence;
        price.key = "#PRICE#";
    }

    static void TicketPrice(Button button, string name, TicketsPriceSetter.prices price)
    {
        Ui.Label(name, button.gameObject).gameObject.AddComponent<TicketsPriceSetter>().price = price;
    }

    // ---------------------------------------------------------------- hints

    static GameObject[] Hints(GameObject canvas)
    {
        GameObject root = Ui.Node("Hints", canvas);
        PanelManager panels = root.AddComponent<PanelManager>();
        // Copies the shop panel references, so these panels must exist before Hints runs.
        panels.livesPanel = livesPanel;
        panels.coinsPanel = coinsPanel;
        panels.hardCoinsPanel = hardCoinsPanel;
        panels.ticketsPanel = ticketsPanel;

        panels.rouletteMsgPanel = Hint("RouletteHint", root, "You have a ticket! Spin the prize wheel to win prizes.");
        // The Go button opens the wheel screen and closes its own hint.
        Captioned("RouletteHintGo", panels.rouletteMsgPanel, "Go to the prize wheel", () =>
        {
            rouletteScreen.SetActive(true);
            panels.rouletteMsgPanel.SetActive(false);
        });
        panels.customizeMsgPanel = Hint("CustomizeHint", root, "You have new gear! Open Customize to equip it.");
        Captioned("CustomizeHintGo", panels.customizeMsgPanel, "Go to customize", () =>
        {
            customizeScreen.SetActive(true);
            panels.customizeMsgPanel.SetActive(false);
        });
        panels.changeControlMsgPanel = Hint("ChangeControlHint", root, "Precision mode: tap the goal where you want the ball to go.");
        // The three hint panels are returned so Build can add them to the map's exclusion list.
        return new[] { panels.rouletteMsgPanel, panels.customizeMsgPanel, panels.changeControlMsgPanel };
    }

    static GameObject Hint(string name, GameObject parent, string text)
    {
        GameObject panel = Panel(name, parent);
        // Each hint gets its text and its own close button.
        Ui.Label(name + "Text", panel, text);
        Close("Close" + name, panel);
        return panel;
    }

    // ---------------------------------------------------------------- stories

    static List<GameObject> Stories(GameObject canvas)
    {
        GameObject root = Ui.Node("Stories", canvas);
        StoryManager manager = root.AddComponent<StoryManager>();
        manager.stories = new List<StoryManager.Story>();
        List<GameObject> panels = new List<GameObject>();
        // The story ids LevelInfo.CompleteLevel queues, with their sentences.
        string[] ids = { "Events", "End1", "Start2", "End2", "Start3", "End3", "Start4", "End4", "StartEnd" };
        for (int i = 0; i < ids.Length; i++)
        {
            GameObject panel = Panel("Story" + ids[i], root);
            Ui.Sound(panel);
            // Each story panel plays its own sound when it is enabled.
            panel.AddComponent<PlayOnEnable>();
            manager.stories.Add(Ui.Story(ids[i], panel, "Story" + ids[i] + "Text", 201 + i));
            panels.Add(panel);
        }
        // Returned so Build can add the story panels to the map's exclusion list.
        return panels;
    }

    // ---------------------------------------------------------------- messages

    static void Messages(GameObject canvas)
    {
        GameObject root = Ui.Node("Messages", canvas);
        MsgManager msg = root.AddComponent<MsgManager>();
        msg.panel = Panel("MsgPanel", root);
        msg.label = Ui.Label("Msg", msg.panel);
        // The message panel hides itself 2 seconds after it is shown, or earlier through its close
        // button.
        Ui.HideAfter(msg.panel, 2f);
        Close("CloseMsg", msg.panel);
    }
}
