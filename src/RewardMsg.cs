/*
 * Shows a reward popup. While it is enabled, it answers the static ShowReward delegate by setting
 * the amount text and the icon for the type, then activating the parent panel.
 */
using UnityEngine;

public class RewardMsg : MonoBehaviour
{
	public delegate void DelegateHandlerIntEnum(int i,rewardTypes rt);
	public static DelegateHandlerIntEnum ShowReward;

	public enum rewardTypes
	{
		coins,
		hardCoins,
		lifes
	}

	public GameObject parent;
	public UnityEngine.UI.Image icon;
	public UnityEngine.UI.Text amountText;

	void OnEnable()
	{
		ShowReward += Show;
	}///

	void OnDisable()
	{
		ShowReward -= Show;

	}///

	void Show(int amount,rewardTypes type)
	{
		// For example, Show(50, coins) sets the text to "+50".
		amountText.text = "+" + amount;

		switch(type)
		{
		case rewardTypes.coins:
			icon.sprite = Resources.Load<Sprite>("UIReferences/billetes");
			break;
		case rewardTypes.hardCoins:
			icon.sprite = Resources.Load<Sprite>("UIReferences/balonoro");
			break;
		case rewardTypes.lifes:
			icon.sprite = Resources.Load<Sprite>("UIReferences/vidas");
			break;
		}///

		parent.SetActive(true);
	}///
}
