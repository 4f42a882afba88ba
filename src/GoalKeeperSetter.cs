/*
 * At start, picks the keeper's and the wall's outfit index, either at random or from the level. It
 * writes the matching textures into shared materials: keeper wear and gloves from the same index,
 * and the wall's wear from wearSkins. The chosen indexes are kept in statics.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GoalKeeperSetter : MonoBehaviour
{

    public Material wearGoalKeeperMat;
    public Material glovesMat;
    public Material wearWallMat;
    public List<Texture> wearSkins;
    public List<Texture> glovesSkins;

    public static int currentGoalKeeperWear = 0;
    public static int currentWallWear = 0;

    void Start()
    {
        if (GameManager.currentLevel.randomGoalKeeperWear)
        {
            // Integer Random.Range excludes the maximum, so the index runs from 0 to Count - 1.
            // The wall draws from wearSkins too.
            currentGoalKeeperWear = UnityEngine.Random.Range(0, wearSkins.Count);
        }
        else
        {
            currentGoalKeeperWear = GameManager.currentLevel.goalKeeperWear;
        }

        SetGoalKeeperSkin();

        if (GameManager.currentLevel.randomWallWear)
        {
            currentWallWear = UnityEngine.Random.Range(0, wearSkins.Count);
        }
        else
        {
            currentWallWear = GameManager.currentLevel.wallWear;
        }

        SetWallSkin();
    }

    public void SetGoalKeeperSkin()
    {
        // Only an index inside wearSkins matches; any other value leaves the materials as they
        // were. A match reads glovesSkins at the same index, so that list must be at least as long
        // as wearSkins.
        for (int i = 0; i < wearSkins.Count; i++)
        {
            if (currentGoalKeeperWear == i)
            {
                wearGoalKeeperMat.mainTexture = wearSkins[i];
                glovesMat.mainTexture = glovesSkins[i];
                break;
            }

        }
    }

    public void SetWallSkin()
    {
        for (int i = 0; i < wearSkins.Count; i++)
        {
            if (currentWallWear == i)
            {
                wearWallMat.mainTexture = wearSkins[i];
                break;
            }

        }
    }

}
