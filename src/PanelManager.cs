/*
 * Lets any code open these panels through static delegates, with no reference to the manager. An
 * instance attaches its methods in OnEnable and detaches them in OnDisable. The customize,
 * roulette and change-control messages each appear once ever, guarded by a flag saved through
 * SerializationManager. Start shows the roulette message when tickets are held, the customize
 * message on level ids containing "002", and a rating request on ids containing "003" to "020".
 * The customize message can also be deferred: CheckCustomize marks it pending while the tickets
 * panel's parent is active, and ShowCustomizeIfCan shows it later.
 */
using UnityEngine;

public class PanelManager : MonoBehaviour {

	public delegate void DelegateHandler();

    public GameObject livesPanel;
    public GameObject coinsPanel;
    public GameObject hardCoinsPanel;
    public GameObject ticketsPanel;
    public GameObject customizeMsgPanel;
    public GameObject rouletteMsgPanel;
    public GameObject changeControlMsgPanel;

    /// <summary>
    /// These stay null while no PanelManager is enabled; each enabled instance adds its own
    /// handler.
    /// </summary>
    public static DelegateHandler ShowLivesPanel;
    public static DelegateHandler ShowCoinsPanel;
    public static DelegateHandler ShowHardCoinsPanel;
    public static DelegateHandler ShowTicketsPanel;
    public static DelegateHandler ShowCustomizeMsgPanel;
    public static DelegateHandler ShowRouletteMsgPanel;
    public static DelegateHandler CheckCustomize;
    public static DelegateHandler ShowCustomizeIfCan;
    public static DelegateHandler ShowChangeControlMsgPanel;

    /// <summary>
    /// Set by CheckShowCustomize and cleared once the customize message is shown.
    /// </summary>
    private bool canShowCustomize = false;


    void Start()
    {
        // Tickets are checked here only once, at Start; later changes reach the panel through
        // ShowRouletteMsgPanel.
        if (RouletteManager.tickets >= 1)
            ShowRouletteMsg();

        if (LevelManager.currentLevel != null)
        {
            // Contains is a substring match, so any level id with "002" anywhere in it qualifies.
            if (LevelManager.currentLevel.levelId.Contains("002"))
            {
                ShowCustomizeMsg();
            }
        }

        if (LevelManager.currentLevel != null)
        {
            // This check is separate from the one above, so an id that contains both "002" and one
            // of these strings gets the customize message and the rating request.
            if (LevelManager.currentLevel.levelId.Contains("003") ||
                LevelManager.currentLevel.levelId.Contains("004") ||
                LevelManager.currentLevel.levelId.Contains("005") ||
                LevelManager.currentLevel.levelId.Contains("006") ||
                LevelManager.currentLevel.levelId.Contains("007") ||
                LevelManager.currentLevel.levelId.Contains("008") ||
                LevelManager.currentLevel.levelId.Contains("009") ||
                LevelManager.currentLevel.levelId.Contains("010") ||
                LevelManager.currentLevel.levelId.Contains("011") ||
                LevelManager.currentLevel.levelId.Contains("012") ||
                LevelManager.currentLevel.levelId.Contains("013") ||
                LevelManager.currentLevel.levelId.Contains("014") ||
                LevelManager.currentLevel.levelId.Contains("015") ||
                LevelManager.currentLevel.levelId.Contains("016") ||
                LevelManager.currentLevel.levelId.Contains("017") ||
                LevelManager.currentLevel.levelId.Contains("018") ||
                LevelManager.currentLevel.levelId.Contains("019") ||
                LevelManager.currentLevel.levelId.Contains("020")
                )
            {
                RateMeManager.instance.ShowRate();
            }
        }
    }

    void OnEnable()
	{
		// Using += means every enabled instance reacts to one call; disabled ones have already
		// removed themselves in OnDisable.
		ShowLivesPanel += ShowLives;
		ShowCoinsPanel += ShowCoins;
		ShowHardCoinsPanel += ShowHardCoins;
		ShowTicketsPanel += ShowTickets;
		ShowCustomizeMsgPanel += ShowCustomizeMsg;
		ShowRouletteMsgPanel += ShowRouletteMsg;
		CheckCustomize += CheckShowCustomize;
		ShowCustomizeIfCan += ShowCustomizeIfCanShow;
		ShowChangeControlMsgPanel += ShowChangeControlMsg;
	}

	void OnDisable()
	{
		ShowLivesPanel -= ShowLives;
		ShowCoinsPanel -= ShowCoins;
        ShowHardCoinsPanel -= ShowHardCoins;
        ShowTicketsPanel -= ShowTickets;
		ShowCustomizeMsgPanel -= ShowCustomizeMsg;
		ShowRouletteMsgPanel -= ShowRouletteMsg;
		CheckCustomize -= CheckShowCustomize;
		ShowCustomizeIfCan -= ShowCustomizeIfCanShow;
		ShowChangeControlMsgPanel -= ShowChangeControlMsg;

	}

	void ShowLives()
	{
		livesPanel.SetActive(true);
	}

	void ShowCoins()
	{
		coinsPanel.SetActive(true);
	}

	void ShowHardCoins()
	{
		hardCoinsPanel.SetActive(true);
	}

	void ShowTickets()
	{
		ticketsPanel.SetActive(true);
	}

	void ShowChangeControlMsg()
	{
		// The flag is saved before the panel opens, so the message shows once on the first call
		// and never again, even if the panel is closed straight away.
		bool showed = SerializationManager.ReadFileBool("ChangeControlShowed", false);

		if (showed)
			return;
		else
			SerializationManager.SaveFile("ChangeControlShowed", true);

		changeControlMsgPanel.SetActive(true);
	}

	void ShowCustomizeMsg()
	{
		bool showed = SerializationManager.ReadFileBool("CustomizeShowed", false);

		if (showed)
			return;
		else
			SerializationManager.SaveFile("CustomizeShowed", true);

		customizeMsgPanel.SetActive(true);
		// Clears the pending request so a later ShowCustomizeIfCan does nothing.
		canShowCustomize = false;
	}

	void ShowRouletteMsg()
	{
		bool showed = SerializationManager.ReadFileBool("RouletteShowed", false);

		if (showed)
			return;
		else
			SerializationManager.SaveFile("RouletteShowed", true);
		
		rouletteMsgPanel.SetActive(true);
	}

	void CheckShowCustomize()
	{
		// activeSelf looks only at the parent's own flag, not at whether its ancestors are active.
		if (!ticketsPanel.transform.parent.gameObject.activeSelf)
			return;

		canShowCustomize = true;
	}

	void ShowCustomizeIfCanShow()
	{
		// Without a prior successful CheckCustomize this does nothing, so the two calls must come
		// in that order.
		if (!canShowCustomize)
			return;

		ShowCustomizeMsg();
	}

}
