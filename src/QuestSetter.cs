/*
 * Draws the card for one quest slot: icon, localized name, progress bar, reward and claim button.
 * The name is translated when translationId is positive, and the #ITEM#, #VAR# and #AREA#
 * placeholders are filled from the QuestInfo. The card redraws on enable and when OnEndQuest names
 * this slot, which also shows newLabel. The button calls ClaimReward; when that pays out, it
 * raises OnEndQuest, which comes back here to draw the new quest.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestSetter : MonoBehaviour
{
    public QuestManager.slots slot;

    [Header("UI References")]
    public Image icon;
    public Text questName;
    public Image progressBar;
    public Text barAmount;
    public Text rewardAmount;
    public Text rewardTextButton;
    public Image rewardIcon;
    public Button rewardButton;
    public GameObject newLabel;

    void Awake()
    {
        rewardButton.onClick.AddListener(ActionButton);
    }

    void OnEnable()
    {
        SetSkin();
       
        QuestManager.OnEndQuest += SetSlot;
    }

    void OnDisable()
    {
        QuestManager.OnEndQuest -= SetSlot;
    }

    void SetSlot(QuestManager.slots _slot)
    {
        // OnEndQuest fires for every slot, so the other cards ignore it.
        if (_slot != slot)
            return;

        SetSkin();
        newLabel.SetActive(true);
    }

    void SetSkin()
    {
        QuestManager.Quest currentSlot = QuestManager.GetQuestByIndex((int)slot);

        QuestInfo info = QuestManager.GetQuestInfoById(currentSlot.questId);

        icon.sprite = info.icon;

        // A translationId of 0 or less falls back to the raw questName.
        questName.text = info.translationId > 0 ? SentencesReader.instance.Translation(info.translationId) : info.questName;

        if (info.item != null && questName.text.Contains("#ITEM#"))
            questName.text = questName.text.Replace("#ITEM#", info.item.itemName);

        if (info.steps > 0 && questName.text.Contains("#VAR#"))
            questName.text = questName.text.Replace("#VAR#", info.steps.ToString());

        // Area.Normal has no case, so it leaves tradTitle empty and the placeholder is simply
        // removed.
        if(info.area != Area.None && questName.text.Contains("#AREA#"))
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

        // The float cast avoids integer division: 3 of 5 gives 0.6, where integer division would
        // give 0. The text can show overshoot such as "6/5".
        progressBar.fillAmount = (float)currentSlot.currentStep / info.steps;
        barAmount.text = currentSlot.currentStep + "/" + info.steps;

        rewardAmount.text = "+" + info.reward;

        // The button's label and sprite both switch on IsCompleted, so they change together.
        rewardTextButton.text = currentSlot.IsCompleted() ? SentencesReader.instance.Translation(78) : SentencesReader.instance.Translation(77);
        // Hard-coin rewards get one icon; every other reward type gets the lives icon.
        rewardIcon.sprite = Resources.Load<Sprite>("UIReferences/" + (info.rewardType == QuestInfo.rewardTypes.hardCoins ? "balonoro" : "vidas"));

        rewardButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/" + (!currentSlot.IsCompleted() ? "reward" : "accept"));
    }

    void ActionButton()
    {
        // ClaimReward does nothing until the quest is complete, so an early tap has no effect.
        QuestManager.Quest currentSlot = QuestManager.GetQuestByIndex((int)slot);
        currentSlot.ClaimReward();
    }
}
