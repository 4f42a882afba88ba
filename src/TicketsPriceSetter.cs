/*
 * Shows the current price of one ticket offer, using the same base-plus-increment formula that
 * ShopManager charges. ShopManager invokes the static SetPrice delegate whenever the purchase
 * count changes, so every enabled label recomputes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TicketsPriceSetter : MonoBehaviour
{
    public enum prices {Coins, HardCoins, HardCoins2};
    public prices price;

    private Text myText;

    //EVENTS
    public delegate void Delegator();
    public static Delegator SetPrice;

    private void Awake()
    {
        myText = GetComponent<Text>();
    }

    private void OnEnable()
    {
        Set();

        SetPrice += Set;
    }

    private void OnDisable()
    {
        SetPrice -= Set;
    }

    private void Set()
    {
        int coins = ShopManager.ticketsPriceInCoins + ShopManager.ticketPurchaseCount * ShopManager.ticketsPriceInCoinsFactor;
        int hardCoins = ShopManager.ticketsPriceInHardCoins + ShopManager.ticketPurchaseCount * ShopManager.ticketsPriceInHardCoinsFactor;
        int hardCoins2 = ShopManager.ticketsPriceInHardCoins2 + ShopManager.ticketPurchaseCount * ShopManager.ticketsPriceInHardCoinsFactor;

        // Picks one of the three values by the selected offer; with 2 earlier purchases they are
        // 2200, 120 and 135.
        myText.text = price == prices.Coins ? coins.ToString() : price == prices.HardCoins ? hardCoins.ToString() : hardCoins2.ToString();
    }
}
