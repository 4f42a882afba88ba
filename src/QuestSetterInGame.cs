/*
 * Shows an in-game popup whenever any quest slot makes progress or is completed. Each event starts
 * a coroutine that waits while questObject is visible, then fills it with that slot's quest and
 * activates it. The popup closes elsewhere; each wait ends when it is deactivated. The text is
 * built the same way as on the quest card, with translation and placeholders filled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class QuestSetterInGame : MonoBehaviour
{
    [Header("UI References")]
    public GameObject questObject;
    public Image icon;
    public Text questName;
    public Image progressBar;
    public Text barAmount;

    void OnEnable()
    {
        QuestManager.OnProgressQuest += ShowQuest;
        QuestManager.OnCompleteQuest += ShowQuest;
    }

    void OnDisable()
    {
        QuestManager.OnProgressQuest -= ShowQuest;
        QuestManager.OnCompleteQuest -= ShowQuest;
    }

    void ShowQuest(QuestManager.slots slot)
    {
        // Each event gets its own coroutine, so events that arrive while the popup is shown wait
        // rather than overwrite it.
        StartCoroutine(WaitToShow(slot));
    }

    IEnumerator WaitToShow(QuestManager.slots slot)
    {
        while (questObject.activeSelf)
        {
            // Checked once per frame. When several coroutines are waiting, the first to resume
            // activates the popup, and the others see it active again and keep waiting, so queued
            // quests show one after another.
            yield return new WaitForEndOfFrame();
        }
        SetSkin(slot);

        yield return new WaitForEndOfFrame();
    }

    void SetSkin(QuestManager.slots slot)
    {
        QuestManager.Quest currentSlot = QuestManager.GetQuestByIndex((int)slot);

        QuestInfo info = QuestManager.GetQuestInfoById(currentSlot.questId);

        icon.sprite = info.icon;

        questName.text = info.translationId > 0 ? SentencesReader.instance.Translation(info.translationId) : info.questName;

        if (info.item != null && questName.text.Contains("#ITEM#"))
            questName.text = questName.text.Replace("#ITEM#", info.item.itemName);

        if (info.steps > 0 && questName.text.Contains("#VAR#"))
            questName.text = questName.text.Replace("#VAR#", info.steps.ToString());

        // Area.Normal has no case, so the placeholder becomes an empty string.
        if (info.area != Area.None && questName.text.Contains("#AREA#"))
        {
            string tradTitle = string.Empty;

            switch (info.area)
            {
                case Area.CornerLeft:
                    tradTitle = SentencesReader.instance.Translation(89);
                    break;
                case Area.CornerRight:
                    tradTitle = SentencesReader.instance.Translation(90);
                    break;
                case Area.Left:
                    tradTitle = SentencesReader.instance.Translation(92);
                    break;
                case Area.Right:
                    tradTitle = SentencesReader.instance.Translation(91);
                    break;
                case Area.Top:
                    tradTitle = SentencesReader.instance.Translation(93);
                    break;
            }

            questName.text = questName.text.Replace("#AREA#", tradTitle);
        }

        // The float cast keeps the fraction; 2 of 4 gives 0.5.
        progressBar.fillAmount = (float)currentSlot.currentStep / info.steps;
        barAmount.text = currentSlot.currentStep + "/" + info.steps;

        // The popup is activated last, after its contents are filled, so it never appears with
        // stale text.
        questObject.SetActive(true);

    }
}
