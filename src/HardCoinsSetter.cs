/*
 * Mirrors CoinsSetter for GuiManager.hardCoins: the label shows the total, and a rise first shows
 * "+ n" in extraCoins.
 */
using UnityEngine;
using UnityEngine.UI;

public class HardCoinsSetter : MonoBehaviour
{
    public Text extraCoins;
    Text myText;

    private void Awake()
    {
        myText = GetComponent<Text>();
    }
    private void OnEnable()
    {
        Set();
        GuiManager.OnChangeHardCoins += SetValue;
    }

    private void OnDisable()
    {
        GuiManager.OnChangeHardCoins -= SetValue;
    }
    void SetValue()
    {
        int oldValue = System.Convert.ToInt32(myText.text);


        if (GuiManager.hardCoins > oldValue)
        {
            extraCoins.text = "+ " + (GuiManager.hardCoins - oldValue);
            extraCoins.gameObject.SetActive(true);
            // The half-second delay lets the gain show before the total catches up; a drop or no
            // change updates at once.
            Invoke("Set", 0.5f);
        }
        else
        {
            Set();
        }
    }

    void Set()
    {
        myText.text = GuiManager.hardCoins.ToString();
    }
}
