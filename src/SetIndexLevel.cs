/*
 * An editor helper that runs in edit mode; Update turns its change checkbox back off. Its private
 * methods assign LevelManager.levels to each LevelSetter by position and rebuild each LevelInfo's
 * lockEvents list.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SetIndexLevel : MonoBehaviour
{
    public bool change;

    public List<LevelSetter> levels;
    public List<LevelInfo> levelInfos;

    // Update is called once per frame
    void Update()
    {
        if (change)
        {
            change = false;
        }
    }

    void SetLevel()
    {
        for (int i = 0; i < levels.Count; i++)
        {
            levels[i].level = LevelManager.levels[i];
        }

        Debug.Log("Done!");
    }

    void SetLevelInfos()
    {
        for (int i = 0; i < levelInfos.Count; i++)
        {
            // The list is replaced on each pass, so the first entry always ends up with no events.
            levelInfos[i].lockEvents = new List<LevelInfo>();
            if (i > 0)
            {
                // Example: if the previous entry unlocks a level and an event whose name contains
                // "Event", this entry's lockEvents gets only that event, so CloseEvents on this
                // level locks it again.
                foreach (LevelInfo levelToUnlock in levelInfos[i - 1].unlockLevels)
                {
                    if (levelToUnlock.name.Contains("Event"))
                    {
                        levelInfos[i].lockEvents.Add(levelToUnlock);

                    }
                }
            }
            Debug.Log("Done!");
        }
    }
}
