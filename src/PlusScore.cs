/*
 * Shows a "+N" score popup. SendScore, called by GameManager's score setter on gains, passes the
 * amount to every enabled PlusScore, which writes it to label and activates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlusScore : MonoBehaviour {

    public delegate void DelegateHandler(int i);

    private static DelegateHandler ShowScore;

    public Text label;

    public static void SendScore(int score)
    {
        if (ShowScore != null)
        {
            ShowScore(score);
        }
    }

    void OnEnable()
    {
        ShowScore += SetSkin;
    }

    void OnDisable()
    {
        ShowScore -= SetSkin;
    }

    void SetSkin(int score)
    {
        label.text = "+" + score.ToString();
        label.gameObject.SetActive(true);
    }
}
