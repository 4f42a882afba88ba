/*
 * Fills the prize popup when OnShowPrize is raised. Amount prizes show their own icon and "x" plus
 * the amount, while ball and boots prizes show the icon and name of PrizeInfo.currentItem. The
 * reward button appears only when no tickets are left, and the panel opens after delay seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class RouletteReward : MonoBehaviour
{
    public GameObject popUpPanel;
    public Image icon;
    public Text description;
    public GameObject rewardButton;

    public float delay = 1f;

    private void OnEnable()
    {
        RouletteManager.OnShowPrize += SetSkin;
    }

    private void OnDisable()
    {
        RouletteManager.OnShowPrize -= SetSkin;
    }
    void SetSkin(PrizeInfo prize)
    {
        icon.sprite = prize.prizeType != PrizeInfo.prizeTypes.ball && prize.prizeType != PrizeInfo.prizeTypes.boots ? prize.icon :PrizeInfo.currentItem.icon;
        description.text = prize.prizeType != PrizeInfo.prizeTypes.ball && prize.prizeType != PrizeInfo.prizeTypes.boots ? "x" + prize.amount : PrizeInfo.currentItem.itemName;
        // An amount of 0 produces "x0", which is blanked instead of shown.
        if(description.text.Contains("x0"))
        {
            description.text = string.Empty;
        }
        rewardButton.SetActive(RouletteManager.tickets <= 0);
        Invoke("ShowPanel", delay);
    }
    void ShowPanel()
    {
        popUpPanel.SetActive(true);
    }
}
