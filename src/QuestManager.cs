/*
 * Keeps three quest slots whose quest id and step count are saved through SerializationManager
 * under "questSlot" and "stepSlot" plus the slot index. A Quest object holds only its index, so
 * each property read or write goes straight to storage. Quest definitions are QuestInfo assets
 * loaded once from Resources/Quests. ReportQuest adds steps to a slot and raises the progress or
 * complete event. ClaimReward pays the reward, resets the slot, generates a new quest and raises
 * OnEndQuest.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class QuestManager
{

    public delegate void EventHandlerSlot(slots slot);
    public static event EventHandlerSlot OnProgressQuest;
    public static event EventHandlerSlot OnCompleteQuest;
    public static event EventHandlerSlot OnEndQuest;

    public enum slots { slot0, slot1, slot2 }

    /// <summary>
    /// Cache that stays null until quests is first read; the setter can replace it.
    /// </summary>
    private static List<QuestInfo> questsR;
    public static List<QuestInfo> quests
    {
        get
        {
            if(questsR == null)
            {
                questsR = new List<QuestInfo>();
                QuestInfo[] questInfos = Resources.LoadAll<QuestInfo>("Quests");

                for (int i = 0; i < questInfos.Length; i++)
                    questsR.Add(questInfos[i]);
            }

            return questsR;
        }
        set { questsR = value; }
    }

    static void NotifyProgressQuest(slots slot)
    {
        if (OnProgressQuest != null)
            OnProgressQuest(slot);
    }

    static void NotifyCompleteQuest(slots slot)
    {
        if (OnCompleteQuest != null)
            OnCompleteQuest(slot);
    }

    public static void NotifyEndQuest(slots slot)
    {
        if (OnEndQuest != null)
            OnEndQuest(slot);
    }

    public static void ReportQuest(string questId, int step)
    {
        for (int i = 0; i < Enum.GetNames(typeof(QuestManager.slots)).Length; i++)
        {
            Quest currentSlot = QuestManager.GetQuestByIndex(i);

            // Ids match by substring, so a reported id also matches any slot id that contains it.
            // Only the first matching slot that isn't yet complete receives the steps.
            if (!currentSlot.questId.Contains(questId) || currentSlot.IsCompleted())
                continue;

            currentSlot.ReportStep(step);
            break;
        }
    }

    public static void GenerateQuest(int index)
    {
        // The integer overload returns 0 to 99, so a roll of 70 keeps only the quests whose ratio
        // is 70 or more.
        float random = UnityEngine.Random.Range(0, 100);

        List<QuestInfo> quests = new List<QuestInfo>();

        foreach(QuestInfo q in QuestManager.quests)
        {
            quests.Add(q);
        }

        // Every slot's current quest is removed, so a new quest never repeats one already held.
        // ClaimReward resets its slot to "none" before it calls this.
        for (int i = 0; i < Enum.GetNames(typeof(QuestManager.slots)).Length; i++)
        {
            Quest currentSlot = QuestManager.GetQuestByIndex(i);
            QuestInfo info = GetQuestInfoById(currentSlot.questId);

            if (info != null)
                quests.Remove(info);
        }

        // Quests that pass the roll; if none of those is free, any quest that no slot holds.
        List<QuestInfo> rolled = quests.FindAll(q => random <= q.ratio);
        if (rolled.Count > 0)
            quests = rolled;

        int selected = UnityEngine.Random.Range(0, quests.Count);
        
        Quest selectedQuest = QuestManager.GetQuestByIndex(index);
        selectedQuest.questId = quests[selected].questId;
    }

    /// <summary>
    /// Each call returns a new Quest over the same saved slot, so two objects for one index see the
    /// same data.
    /// </summary>
    public static Quest GetQuestByIndex(int index)
    {
        return new Quest(index);
    }

    public static QuestInfo GetQuestInfoById(string questId)
    {
        QuestInfo returnInfo = null;

        foreach(QuestInfo q in quests)
        {
            // Returns the first quest, in load order, whose id contains the given string.
            if (q.questId.Contains(questId))
            {
                returnInfo = q;
                break;
            }
        }

        return returnInfo;
    }

    public class Quest
    {
        public int index;

        public Quest(int _index)
        {
            index = _index;
        }

        public string questId
        {
            // "none" is the default, and it marks an empty slot.
            get { return SerializationManager.ReadFileString("questSlot" + index, "none"); }
            set { SerializationManager.SaveFile("questSlot" + index, value); }
        }

        public int currentStep
        {
            get { return SerializationManager.ReadFileInt("stepSlot" + index, 0); }
            set { SerializationManager.SaveFile("stepSlot" + index, value); }
        }

        public void ResetSlot()
        {
            questId = "none";
            currentStep = 0;
        }

        public bool IsCompleted()
        {
            // Steps can overshoot, so a quest of 5 steps with currentStep at 6 still counts as
            // complete.
            return currentStep >= GetQuestInfoById(questId).steps;
        }

        public void ReportStep(int stepAmount)
        {
            // One read and one write to storage; the new total decides which event fires.
            currentStep += stepAmount;

            if (IsCompleted())
            {
                NotifyCompleteQuest((slots)index);
                AnalyticsManager.instance.SendEvent("Quest - Completed", questId);
            }
            else
            {
                NotifyProgressQuest((slots)index);
            }
        }

        public void ClaimReward()
        {
            if (!IsCompleted())
                return;

            // A reward type other than hardCoins is paid in lives.
            if (GetQuestInfoById(questId).rewardType == QuestInfo.rewardTypes.hardCoins)
                GuiManager.hardCoins += GetQuestInfoById(questId).reward;
            else
                GuiManager.lives += GetQuestInfoById(questId).reward;

            MsgManager.SendMsg(SentencesReader.instance.Translation(GetQuestInfoById(questId).rewardType == QuestInfo.rewardTypes.hardCoins ? 35 : 38).Replace("#VAR#", GetQuestInfoById(questId).reward.ToString()));

            AnalyticsManager.instance.SendEvent("Quest - Claim Reward", questId);
            // Reset and regeneration happen before OnEndQuest, so listeners that redraw the slot
            // see the new quest.
            ResetSlot();
            QuestManager.GenerateQuest(index);
            QuestManager.NotifyEndQuest((slots)index);
        }
    }

}
