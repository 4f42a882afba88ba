/*
 * Keeps a Text showing GuiManager.coins. It writes the total on enable, and on each OnChangeCoins
 * event it shows any gain as "+ n" in extraCoins before updating the total half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsSetter : MonoBehaviour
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
        GuiManager.OnChangeCoins += SetValue;
    }

    private void OnDisable()
    {
        GuiManager.OnChangeCoins -= SetValue;
    }
    void SetValue()
    {
        // The previous count is read back from the label, so the label must already hold a plain
        // number, which Set writes on enable.
        int oldValue = System.Convert.ToInt32(myText.text);


        if (GuiManager.coins > oldValue)
        {
            extraCoins.text = "+ " + (GuiManager.coins - oldValue);
            extraCoins.gameObject.SetActive(true);
            Invoke("Set", 0.5f);
        }
        else
        {
            Set();
        }
    }

    void Set()
    {
        myText.text = GuiManager.coins.ToString();
    }
}
