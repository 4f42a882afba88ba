/*
 * Coordinates the main prize wheel and the item mini wheel. SpinRoulette spends a saved ticket and
 * sets the wheel working, and any mouse press clears work on both wheels so they slow down. When
 * the main wheel ends, the prize in the marker's last sector is paid; ball and boots prizes open
 * and spin the mini wheel, whose end unlocks the item it lands on. OnShowPrize is then raised, and
 * the spin button returns after delay seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class RouletteManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that awoke last; PrizeInfo writes miniRoulettePrizes through
    /// it.
    /// </summary>
    public static RouletteManager instance;

    public Roulette roulette;
    public RouletterMarker marker;

    public MiniRoulette miniRoulette;
    public RouletterMarker miniMarker;

    /// <summary>
    /// Indexed by the marker's currentSector, so the list order must match the sector numbers on
    /// the wheel.
    /// </summary>
    public List<PrizeInfo> roulettePrizes;
    public List<ItemInfo> miniRoulettePrizes;

    public GameObject spinButton;

    public GameObject miniRouletteObject;

    public delegate void EventHandler();
    public static event EventHandler OnTicketsChanged;
    public static void NotifyTicketsChanged()
    {
        if (OnTicketsChanged != null)
        {
            OnTicketsChanged();
        }
    }
    public static int tickets
    {
        get
        {
            return SerializationManager.ReadFileInt("tickets", 0);

        }
        set
        {
            SerializationManager.SaveFile("tickets", value);
            NotifyTicketsChanged();
        }
    }

    public delegate void EventHandlerPrize(PrizeInfo prize);
    public static EventHandlerPrize OnShowPrize;
    public static void NotifyShowPrize(PrizeInfo prize)
    {
        if (OnShowPrize != null)
        {
            OnShowPrize(prize);
        }
    }

    private AudioSource aus;

    private void Awake()
    {
        instance = this;

        aus = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        Roulette.OnEndRoulette += GetPrizeRoulette;
        MiniRoulette.OnEndRoulette += GetPrizeMiniRoulette;
    }

    private void OnDisable()
    {
        Roulette.OnEndRoulette -= GetPrizeRoulette;
        MiniRoulette.OnEndRoulette -= GetPrizeMiniRoulette;

        // Leaving the roulette screen also asks PanelManager to show the customize panel when it
        // can.
        PanelManager.ShowCustomizeIfCan();
    }

    public void SpinRoulette()
    {
        // With no tickets, the tickets panel opens and the wheel does not start.
        if(tickets <= 0)
        {
            PanelManager.ShowTicketsPanel();
            return;
        }

        spinButton.SetActive(false);

        // Goes through the tickets setter, which saves the count and raises OnTicketsChanged.
        tickets--;

        roulette.work = true;


        AnalyticsManager.instance.SendEvent("Roulette", "Spin");
    }
    public void StopRoulette()
    {
        if (roulette.work)
        {
            roulette.work = false;
        }
    }

    public void SpinMiniRoulette()
    {
        miniRoulette.work = true;
    }
    public void StopMiniRoulette()
    {
        if (miniRoulette.work)
        {
            miniRoulette.work = false;
        }
    }

    private void GetPrizeRoulette()
    {
        // The mini roulette object is activated before GetPrize, so anything on it that subscribes
        // when enabled receives the OnSetSkin raised there.
        if(roulettePrizes[marker.currentSector].prizeType == PrizeInfo.prizeTypes.ball || roulettePrizes[marker.currentSector].prizeType == PrizeInfo.prizeTypes.boots)
        {
            miniRouletteObject.SetActive(true);
        }

        roulettePrizes[marker.currentSector].GetPrize();

        // There are three outcomes. Amount prizes show at once, and the button returns after
        // delay. badLuck shows nothing and plays this object's sound. Ball and boots start the
        // mini wheel, and showing waits until it ends.
        if (roulettePrizes[marker.currentSector].prizeType != PrizeInfo.prizeTypes.ball && roulettePrizes[marker.currentSector].prizeType != PrizeInfo.prizeTypes.boots && roulettePrizes[marker.currentSector].prizeType != PrizeInfo.prizeTypes.badLuck)
        {
            NotifyShowPrize(roulettePrizes[marker.currentSector]);
            Invoke("ShowSpinButton", delay);
        }
        else if(roulettePrizes[marker.currentSector].prizeType == PrizeInfo.prizeTypes.badLuck)
        {
            Invoke("ShowSpinButton", delay);
            aus.Play();
        }
        else
        {
            SpinMiniRoulette();
        }
    }
    private void GetPrizeMiniRoulette()
    {
        // The item under the mini marker becomes PrizeInfo.currentItem before GetItem unlocks it.
        // The main marker's sector still gives the ball or boots prize passed to the popup.
        PrizeInfo.currentItem = miniRoulettePrizes[miniMarker.currentSector];

        PrizeInfo.GetItem();

        NotifyShowPrize(roulettePrizes[marker.currentSector]);
        Invoke("ShowSpinButton", delay);

        miniRouletteObject.SetActive(false);
    }

    public float delay = 1f;
    void ShowSpinButton()
    {
        spinButton.SetActive(true);
    }

    void Update()
    {
        // Each Stop call only clears work, so both wheels finish their slowdown before they
        // report.
        if (Input.GetMouseButtonDown(0))
        {

            StopRoulette();
            StopMiniRoulette();
        }
    }
}
