using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message panel with a text. Sits on an always active object; the panel is hidden again
/// by its own TimeEvent or a close button.
/// </summary>
public class MsgManager : MonoBehaviour
{
    public delegate void DelegateHandler(string msg);

    private static DelegateHandler ShowMsg;

    public GameObject panel;
    public Text label;

    /// <summary>
    /// Every enabled instance shows the message; with none enabled the message is not shown.
    /// </summary>
    public static void SendMsg(string msg)
    {
        if (ShowMsg != null)
        {
            ShowMsg(msg);
        }
    }

    void OnEnable()
    {
        ShowMsg += Show;
    }

    void OnDisable()
    {
        ShowMsg -= Show;
    }

    void Show(string msg)
    {
        label.text = msg;
        // Off and on again, so a panel already showing starts its time again for the new text.
        panel.SetActive(false);
        panel.SetActive(true);
    }
}
