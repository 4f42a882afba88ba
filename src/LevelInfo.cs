/*
 * A level configuration asset holding layout, goalkeeper and wall setup, limits, rewards and links
 * to other levels. Stars, unlock and played state are saved through SerializationManager under
 * levelId-based keys. CompleteLevel pays rewards on first completion, keeps the best star count,
 * unlocks follow-up levels and, for certain ids, queues the next story scene and reports a stage
 * achievement. CloseEvents locks the listed event levels again.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "LevelInfo", menuName = "Scriptables/LevelInfo", order = 0)]
public class LevelInfo : ScriptableObject
{
    public string levelId;

    [Header("Level Setup")]
    /// <summary>
    /// True para que el nivel actuelque que se muestre un rewarded
    /// </summary>
    public bool showRewardedVideo;
    public GameObject boxesPrefab;
    public bool boxes;
    public bool dianasInGoal;
    public bool dianasOutGoal;
    public bool dianasInMovement;
    public bool scoreOnlyInDianas;

    /// <summary>
    /// 3: Stage 4 (black)
    /// 2: Stage 3 (red)
    /// 1: Stage 2 (brown)
    /// 0: Stage  1 (default)
    /// </summary>
    [Range(0, 3)]
    public int stadio = 0;
    public int requiredStars;
    public bool unlockedAtStart;
    public bool unlimited;
    public int goalFactor = 1;

    public int shoots;
    public int secs;
    public int scoreTarget;

    [Range(0, 13)]
    public int goalKeeperLevel;
    public bool wall;
    public bool randomPos;
    [Range(0, 1)]
    public float posX;
    [Range(0, 1)]
    public float posZ;

    public bool hideGoalKeeper;
    [Range(0, 6)]
    public int goalKeeperWear;
    public bool randomGoalKeeperWear;
    [Range(0, 6)]
    public int wallWear;
    public bool randomWallWear;

    [Header("Rewards")]
    public int softCoins;
    public int hardCoins;
    public int tickets;

    public List<int> starLevels = new List<int> { 0, 0, 0 };

    /// <summary>
    /// Niveles a desbloquear una vez completado
    /// </summary>
    public List<LevelInfo> unlockLevels;

    /// <summary>
    /// Eveto a cerrar al iniciar este level
    /// </summary>
    public List<LevelInfo> lockEvents;

    public int starAmount
    {
        get
        {
            // Zero is the value for a level never completed, and CompleteLevel uses it as its
            // first-completion test.
            return SerializationManager.ReadFileInt(levelId + "_stars", 0);
        }
        set
        {
            SerializationManager.SaveFile(levelId + "_stars", value);
        }
    }

    public bool unlock
    {
        get
        {
            // Returns unlockedAtStart until a value has been saved for this level.
            return SerializationManager.ReadFileBool(levelId + "_unlock", unlockedAtStart);
        }
        set
        {
            SerializationManager.SaveFile(levelId + "_unlock", value);
        }
    }

    public bool played
    {
        get
        {
            return SerializationManager.ReadFileBool(levelId + "_played", false);
        }
        set
        {
            SerializationManager.SaveFile(levelId + "_played", value);
        }
    }

    public void CompleteLevel(int stars)
    {
        int coins = softCoins;
        // Only boots with a factor above 1 scale the soft coin reward. Example: 100 coins times
        // 1.5 gives 150. Convert.ToInt32 rounds to the nearest integer, with halves going to the
        // even one, so 10 times 1.25 gives 12.
        if (GameManager.currentBoots.coinsFactor > 1)
        {
            coins = System.Convert.ToInt32(coins * GameManager.currentBoots.coinsFactor);
        }
        // Coins, hard coins and tickets are paid only while no stars are saved, so replays pay
        // nothing. Hard coins are not scaled by the boots.
        if (starAmount <= 0)
        {
            GuiManager.coins += coins;
            GuiManager.hardCoins += hardCoins;

            RouletteManager.tickets += tickets;
        }

        // Keeps the best result: a replay with fewer stars never lowers the saved count.
        if (starAmount < stars)
        {
            starAmount = stars;
        }
        // Runs on every completion and writes true again for levels that are already unlocked.
        for (int i = 0; i < unlockLevels.Count; i++)
        {
            unlockLevels[i].unlock = true;

        }
        // At stage boundaries the next story scene goes into StoryManager.idToShow, and the last
        // level of each stage also reports a stage achievement. Other ids leave idToShow
        // unchanged.
        switch (this.levelId)
        {
            case "Level005":
                StoryManager.idToShow = "Events";
                break;
            case "Level013":
                StoryManager.idToShow = "End1";
                break;
            case "Level014":
                GameServicesManager.instance.ReportAchievement("stage1");
                StoryManager.idToShow = "Start2";
                break;
            case "Level028":
                StoryManager.idToShow = "End2";
                break;
            case "Level029":
                GameServicesManager.instance.ReportAchievement("stage2");
                StoryManager.idToShow = "Start3";
                break;
            case "Level043":
                StoryManager.idToShow = "End3";
                break;
            case "Level044":
                GameServicesManager.instance.ReportAchievement("stage3");
                StoryManager.idToShow = "Start4";
                break;
            case "Level058":
                StoryManager.idToShow = "End4";
                break;
            case "Level059":
                GameServicesManager.instance.ReportAchievement("stage4");
                StoryManager.idToShow = "StartEnd";
                break;
        }
    }
    public void CloseEvents()
    {
        // LevelSetter greys out an event button that is locked, so this closes each listed event
        // on the map.
        for (int i = 0; i < lockEvents.Count; i++)
        {
            lockEvents[i].unlock = false;
        }
    }

}
