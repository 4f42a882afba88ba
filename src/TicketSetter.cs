/*
 * Displays the roulette ticket count on a Text, refreshing on enable and on each OnTicketsChanged
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

public class TicketSetter : MonoBehaviour
{
    public string prefix = string.Empty;

    private Text label;

    private void Awake()
    {
        label = GetComponent<Text>();
    }

    void OnEnable()
    {
        SetSkin();

        RouletteManager.OnTicketsChanged += SetSkin;
    }

    void OnDisable()
    {
        RouletteManager.OnTicketsChanged -= SetSkin;
    }

    //PRIVATE METHODS
    private void SetSkin()
    {
        // A prefix containing TRIES: switches to a translated sentence with the count inserted.
        // Any other prefix is printed before the number.
        if(prefix.Contains("TRIES:"))
            label.text = SentencesReader.instance.Translation(45).Replace("#VAR#", RouletteManager.tickets.ToString());
        else
            label.text = prefix + RouletteManager.tickets.ToString();
    }
}
