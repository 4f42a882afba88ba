/*
 * Turns gameplay into quest progress. Each finished shot updates the goal and bullseye streaks,
 * scores any goal, and reports to every slot's quest whose lowercase id contains "goals" or
 * "points". Each bullseye hit reports to quests whose id contains "bullseye". Reports go through
 * QuestManager.ReportQuest, which credits the first incomplete slot whose id matches.
 */
using UnityEngine;
using System;

public class QuestReporter : MonoBehaviour
{
    BootInfo currentBoots;
    BallInfo currentBall;
    EquipationInfo currentWear;

    /// <summary>
    /// Consecutive goals; reset by any missed shot.
    /// </summary>
    int goalsInARow = 0;
    int dianasInARow = 0;
    /// <summary>
    /// The bullseye streak as it stood at the previous shot; used to tell whether the last shot
    /// added a bullseye.
    /// </summary>
    int lastDianasInRow = 0;

    void OnEnable()
    {
        GoalDetermine.EventFinishShoot += Goal;
        DianaScore.OnHitDiana += HitDiana;
    }

    void OnDisable()
    {
        GoalDetermine.EventFinishShoot -= Goal;
        DianaScore.OnHitDiana -= HitDiana;
    }

    void Start()
    {
        currentBoots = BootInfo.GetSelected();
        currentBall = BallInfo.GetSelected();
        currentWear = EquipationInfo.GetSelected();
    }

    void Goal(bool isGoal, Area area)
    {

        // Keeps the bullseye streak only if it grew since the last shot. For example, hits that
        // make the streak 1 and then 2 across two shots raise this value to 2, and a third shot
        // with no hit finds 2 < 2 false and resets both counters.
        if (lastDianasInRow < dianasInARow)
            lastDianasInRow = dianasInARow;
        else
        {
            lastDianasInRow = 0;
            dianasInARow = 0;
        }

        if (!isGoal)
        {
            goalsInARow = 0;
            return;
        }

        goalsInARow += 1;
        // A goal ends the bullseye streak.
        dianasInARow = 0;

        int points = 0;

        // A positive goalFactor gives flat points. Otherwise the area table applies, unless the
        // level has both dianasInGoal and scoreOnlyInDianas, which leaves 0. Corners give 150, Top
        // 120, Left and Right 90, Normal 60, and any other area 0.
        if (GameManager.currentLevel.goalFactor > 0)
        {
            points += GameManager.currentLevel.goalFactor;
        }
        else if (!GameManager.currentLevel.dianasInGoal || !GameManager.currentLevel.scoreOnlyInDianas)
        {
            switch (area)
            {
                case Area.CornerLeft:
                    points += 150;
                    break;

                case Area.CornerRight:
                    points += 150;
                    break;

                case Area.Left:
                    points += 90;
                    break;

                case Area.Normal:
                    points += 60;
                    break;

                case Area.Right:
                    points += 90;
                    break;

                case Area.Top:
                    points += 120;
                    break;
            }
        }

        for (int i = 0; i < Enum.GetNames(typeof(QuestManager.slots)).Length; i++)
        {
            QuestManager.Quest currentSlot = QuestManager.GetQuestByIndex(i);
            QuestInfo questInfo = QuestManager.GetQuestInfoById(currentSlot.questId);

            // Only the first matching branch reports. A quest tied to an item counts a goal only
            // while that item is selected. A "consecutive" quest reports the whole streak once it
            // reaches steps; with steps 3, the third goal in a row reports 3. An area quest counts
            // goals in its area. A plain quest counts every goal.
            if (questInfo.questId.ToLower().Contains("goals"))
            {
                if (questInfo.item != null && questInfo.item.selected)
                    QuestManager.ReportQuest(questInfo.questId, 1);
                else if (questInfo.questId.ToLower().Contains("consecutive") && goalsInARow >= questInfo.steps)
                    QuestManager.ReportQuest(questInfo.questId, goalsInARow);
                else if (questInfo.area != Area.None && area == questInfo.area)
                    QuestManager.ReportQuest(questInfo.questId, 1);
                else if (questInfo.item == null && !questInfo.questId.ToLower().Contains("consecutive") && questInfo.area == Area.None)
                    QuestManager.ReportQuest(questInfo.questId, 1);
            }
            else if (questInfo.questId.ToLower().Contains("points"))
            {
                // Points quests get this shot's points, but an item-tied quest gets them only
                // while its item is selected.
                if (questInfo.item != null && questInfo.item.selected)
                    QuestManager.ReportQuest(questInfo.questId, points);
                else if (questInfo.item == null)
                    QuestManager.ReportQuest(questInfo.questId, points);
            }
        }
    }

    void HitDiana()
    {
        dianasInARow += 1;

        for (int i = 0; i < Enum.GetNames(typeof(QuestManager.slots)).Length; i++)
        {
            QuestManager.Quest currentSlot = QuestManager.GetQuestByIndex(i);
            QuestInfo questInfo = QuestManager.GetQuestInfoById(currentSlot.questId);

            if (questInfo.questId.ToLower().Contains("bullseye"))
            {
                // Consecutive bullseye quests report the whole streak once it reaches steps; the
                // others count each hit.
                if (questInfo.questId.ToLower().Contains("consecutive") && dianasInARow >= questInfo.steps)
                    QuestManager.ReportQuest(questInfo.questId, dianasInARow);
                else if (!questInfo.questId.ToLower().Contains("consecutive"))
                    QuestManager.ReportQuest(questInfo.questId, 1);
            }
        }
    }
}
