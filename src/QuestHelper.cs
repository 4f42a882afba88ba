/*
 * Keeps the quest panel and alert in step with the three quest slots. On Start, it generates a
 * quest for each slot whose id contains "none", and opens the panel if any were filled. On enable
 * and whenever a quest ends, the alert and the panel are each shown only when some slot holds a
 * completed quest. Start runs after OnEnable, so the panel that OnEnable has just hidden can be
 * reopened here.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class QuestHelper : MonoBehaviour
{
    public GameObject questPanel;
    public GameObject questAlert;

    void OnEnable()
    {
        SetAlert();
        SetPanel();
        QuestManager.OnEndQuest += SetSkins;
    }

    void OnDisable()
    {
        QuestManager.OnEndQuest -= SetSkins;
    }

    void Start()
    {
        InitializeQuests();
    }

    void InitializeQuests()
    {
        bool generated = false;
        // The number of slots comes from the QuestManager.slots enum, which has three values.
        for (int i = 0; i < Enum.GetNames(typeof(QuestManager.slots)).Length; i++)
        {
            QuestManager.Quest currentSlot = QuestManager.GetQuestByIndex(i);

            if (currentSlot.questId.Contains("none"))
            {
                QuestManager.GenerateQuest(i);
                generated = true;
            }
        }

        if (generated)
            questPanel.SetActive(true);
    }

    void SetSkins(QuestManager.slots slot)
    {
        SetAlert();
        SetPanel();
    }

    void SetAlert()
    {
        questAlert.SetActive(CheckCompletedQuests());
    }

    void SetPanel()
    {
        questPanel.SetActive(CheckCompletedQuests());
    }

    bool CheckCompletedQuests()
    {
        bool hasCompletedQuests = false;

        for (int i = 0; i < Enum.GetNames(typeof(QuestManager.slots)).Length; i++)
        {
            QuestManager.Quest currentSlot = QuestManager.GetQuestByIndex(i);

            // Empty slots are skipped before IsCompleted, which looks up the slot's QuestInfo by
            // its id.
            if (currentSlot.questId.Contains("none"))
                continue;
            
            if (currentSlot.IsCompleted())
            {
                hasCompletedQuests = true;
                // One completed quest is enough, so the search stops at the first one.
                break;
            }
        }

        return hasCompletedQuests;
    }
}
