/*
 * Drives the item shop screen for three item kinds: equipment, boots and balls. Three static
 * indices, one per kind, wrap around their GuiManager lists and raise a change event whenever they
 * are assigned a new value. This screen listens to all three and refreshes its labels, price,
 * buttons and stars for the item at that index in the list of the kind being shown. Left and Right
 * step the index of the current kind. Buy charges hard or soft coins and then equips. SetBall,
 * SetWear and SetBoots switch kind, reset the indices to the selected items and move the camera.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SelectionManager: MonoBehaviour
{
	public 	Elements 			currentElement;

	/// <summary>
	/// Static, so the browsed position carries over between enables of this screen until InitIndex
	/// overwrites it.
	/// </summary>
	private static int 			currentBallR = 0;
	private static int 			currentWearR = 0;
	private static int 			currentBootsR = 0;

	public  delegate 	void 	EventHandlerIndex (int index);

	[Header ("Setup")]
	public Camera			cam			= null;

	public Transform		pointBall		= null;
	public Transform		pointWear		= null;
	public Transform		pointBoots		= null;



	[Header ("UI References")]
	public Text				nameLabel		= null;
	public Text				descriptionLabel	= null;

	public Image			priceIcon		= null;

	public Text				priceLabel		= null;
	public Text				equipLabel		= null;

	public GameObject		buyButton		= null;
	public GameObject		equipButton		= null;
	public List<GameObject>	stars			= null;
	public GameObject		light1		= null;
	public GameObject		light2		= null;

	public Image 			icon		= null;
	public Text 			amountPowerUp = null;


	[Header ("ItemButtons")]
	public GameObject		ballOn		= null;
	public GameObject		ballOff		= null;

	public GameObject		bootsOn		= null;
	public GameObject		bootsOff		= null;

	public GameObject		wearOn		= null;
	public GameObject		wearOff		= null;

	/// <summary>
	/// The numeric values match the camera point passed to SetPointCam by the matching Set method.
	/// </summary>
	public enum 			Elements
	{
		Equipation=0,
		Boots = 1,
		Ball=2
	}

	public static EventHandlerIndex OnChangeBall;
	public static EventHandlerIndex OnChangeWear;
	public static EventHandlerIndex OnChangeBoots;
    public static int currentBall
    {
        get { return currentBallR; }
        set
        {
            // Compared before wrapping, so the event fires for any assigned value unlike the
            // stored one: with 5 balls at index 0, currentBall-- assigns -1, stores 4 and raises
            // OnChangeBall with 4. Assigning the current index raises nothing.
            bool isDifferent = currentBallR != value;

            if (value < 0)
            {
                currentBallR = GuiManager.balls.Count - 1;
            }
            else if (value >= GuiManager.balls.Count)
            {
                currentBallR = 0;
            }
            else
            {
                currentBallR = value;
            }

            if (isDifferent)
            {
                NotifyChangeBall();
            }
        }
    }
    public static int currentWear
    {
        get { return currentWearR; }
        set
        {
            // Same wrap and notify rule as currentBall, over GuiManager.equipations.
            bool isDifferent = currentWearR != value;

            if (value < 0)
            {
                currentWearR = GuiManager.equipations.Count - 1;
            }
            else if (value >= GuiManager.equipations.Count)
            {
                currentWearR = 0;
            }
            else
            {
                currentWearR = value;
            }

            if (isDifferent)
            {
                NotifyChangeWear();
            }
        }
    }
    public static int currentBoots
    {
        get { return currentBootsR; }
        set
        {
            // Same wrap and notify rule as currentBall, over GuiManager.boots.
            bool isDifferent = currentBootsR != value;

            if (value < 0)
            {
                currentBootsR = GuiManager.boots.Count - 1;
            }
            else if (value >= GuiManager.boots.Count)
            {
                currentBootsR = 0;
            }
            else
            {
                currentBootsR = value;
            }

            if (isDifferent)
            {
                NotifyChangeBoots();
            }
        }
    }
    
    /// <summary>
    /// Passes the already wrapped index, read back through the property.
    /// </summary>
    public static void NotifyChangeBall()
    {
        if (OnChangeBall != null)
        {
            OnChangeBall(currentBall);
        }
    }
    public static void NotifyChangeWear()
    {
        if (OnChangeWear != null)
        {
            OnChangeWear(currentWear);
        }
    }
    public static void NotifyChangeBoots()
    {
        if (OnChangeBoots != null)
        {
            OnChangeBoots(currentBoots);
        }
    }

	void OnEnable()
	{
		// SetWear reloads the indices again through SetItemButtons, so opening the screen always
		// lands on the equipment tab showing the selected item.
		InitIndex ();
		SetWear ();

        OnChangeBall += SetSkin;
		OnChangeBoots += SetSkin;
		OnChangeWear += SetSkin;
	}

	void OnDisable()
	{
		// Rebroadcasts the item selection through ItemInfo when the screen closes, before the
		// three handlers are removed.
		ItemInfo.NotifyChangedItemSelected ();

        OnChangeBall -= SetSkin;
		OnChangeBoots -= SetSkin;
		OnChangeWear -= SetSkin;
	}

	// Use this for initialization. The indices are set without their change events, which would
	// reach SetSkin with another list's index; the previews re-read the selection through
	// ItemInfo.NotifyChangedItemSelected after each call.
	void InitIndex ()
	{
		currentBallR 	= BallInfo.GetSelectedIndex ();
		currentBootsR 	= BootInfo.GetSelectedIndex ();
		currentWearR 	= EquipationInfo.GetSelectedIndex ();

		// Boots also drive a separate showcase, synced here to the selected boots index.
		ShowcaseSetter.instance.SetSkin (currentBoots);
	}

	#region BUTTONS
	public void Left ()
	{
		switch (currentElement) 
		{
			case Elements.Equipation:
				currentWear --;
				break;
			case Elements.Boots:
				// Only boots also step the showcase, in the same direction as the index.
				currentBoots --;
			ShowcaseSetter.instance.Left ();
				break;
			case Elements.Ball:
				currentBall --;
				break;
		}
	}

	public void Right ()
	{
		switch (currentElement) 
		{
			case Elements.Equipation:
				currentWear ++;
				break;
			case Elements.Boots:
			currentBoots ++;
			ShowcaseSetter.instance.Right ();
				break;
			case Elements.Ball:
				currentBall ++;
				break;
		}	
	}

	public void Equip ()
	{
		switch (currentElement) 
		{
			case Elements.Equipation:
				// SelectItem is called on the item at the browsed index; SetSkin is called
				// directly because the index has not changed and no event fires.
				GuiManager.equipations[currentWear].SelectItem ();
                SetSkin(currentWear);
                AnalyticsManager.instance.SendEvent("Equip wear " + (currentBall <= 9 ? "A" : "B"), GuiManager.equipations[currentWear].itemName, string.Empty, -1);
				break;
			case Elements.Boots:
				GuiManager.boots[currentBoots].SelectItem ();
                SetSkin(currentBoots);
                AnalyticsManager.instance.SendEvent("Equip boot " + (currentBall <= 9 ? "A" : "B"), GuiManager.boots[currentBoots].itemName, string.Empty, -1);
                break;
			case Elements.Ball:
				GuiManager.balls[currentBall].SelectItem ();
                SetSkin(currentBall);
                // The A or B suffix splits by ball index: indices up to 9 report A, and 10 and
                // above report B.
                AnalyticsManager.instance.SendEvent("Equip ball " + (currentBall <= 9 ? "A" : "B"), GuiManager.balls[currentBall].itemName, string.Empty, -1);
                break;
		}
	}

	public void Buy()
	{
        ItemInfo item = null;

		switch (currentElement) 
		{
			case Elements.Equipation:
				item = GuiManager.equipations[currentWear];
				break;
			case Elements.Boots:
				item = GuiManager.boots[currentBoots];
                    break;
			case Elements.Ball:
				item = GuiManager.balls[currentBall];
				break;
		}

		// Covers a currentElement value outside the three cases.
		if (item == null)
		{
			return;
		}

        // A hard-coin price takes precedence: when priceInHC is above 0 only hard coins are
        // charged, otherwise soft coins. With priceInSC 500 and 300 coins the coins panel opens
        // and nothing is charged or unlocked.
        if (item.priceInHC > 0)
        {
			if (GuiManager.hardCoins < item.priceInHC)
			{
				PanelManager.ShowHardCoinsPanel();
				return;
			}
			GuiManager.hardCoins -= item.priceInHC;
		}
        else
		{
			if (GuiManager.coins < item.priceInSC)
			{
				PanelManager.ShowCoinsPanel();
				return;
			}
			GuiManager.coins -= item.priceInSC;
		}

		item.unlock = true;

        switch (currentElement)
        {
            case Elements.Equipation:
                AnalyticsManager.instance.SendEvent("Buy wear "+ (currentBall <= 9 ? "A" : "B"), GuiManager.equipations[currentWear].itemName, string.Empty, -1);
                break;
            case Elements.Boots:
                AnalyticsManager.instance.SendEvent("Buy boot "+ (currentBall <= 9 ? "A" : "B"), GuiManager.boots[currentBoots].itemName, string.Empty, -1);
                break;
            case Elements.Ball:
                AnalyticsManager.instance.SendEvent("Buy ball "+ (currentBall <= 9 ? "A" : "B"), GuiManager.balls[currentBall].itemName, string.Empty, -1);
                break;
        }

        // Equip selects the new item and refreshes the panel, which now shows the equip button
        // instead of buy.
        Equip();
    }

	public void SetBall ()
	{
		currentElement = Elements.Ball;
		// Must run after currentElement is set: SetItemButtons reloads the indices from the saved
		// selection, so switching tabs discards any browsing and shows the equipped item.
		SetItemButtons ();
		SetSkin (currentBall);
		CamPointsManager.instance.SetPointCam (2);
	}

	public void SetWear ()
	{
		currentElement = Elements.Equipation;
		SetItemButtons ();
		SetSkin (currentWear);
		CamPointsManager.instance.SetPointCam (0);
	}

	public void SetBoots ()
	{
		currentElement = Elements.Boots;
		SetItemButtons ();
		SetSkin (currentBoots);
		CamPointsManager.instance.SetPointCam (1);
	}

	private void SetItemButtons()
	{
		ballOn.SetActive(currentElement == Elements.Ball);
		ballOff.SetActive(currentElement != Elements.Ball);

		bootsOn.SetActive(currentElement == Elements.Boots);
		bootsOff.SetActive(currentElement != Elements.Boots);

		wearOn.SetActive(currentElement == Elements.Equipation);
		wearOff.SetActive(currentElement != Elements.Equipation);

		InitIndex();
		ItemInfo.NotifyChangedItemSelected ();
	}
	#endregion

	#region SKIN
	private void SetSkin(int index)
	{
        ItemInfo item = null;

		switch (currentElement)
		{
			case Elements.Equipation:
				item 		= GuiManager.equipations[index];
				break;
			case Elements.Boots:
				item 		= GuiManager.boots[index];
				break;
			case Elements.Ball:
				item 		= GuiManager.balls[index];
				break;
		}

		if (item == null)
		{
			return;
		}
		
		nameLabel.text 		= item.itemName;
		// Strips the Notes and Score markers: a description of Notes 50 becomes 50, which the
		// first branch shows next to the notes icon instead of the plain description.
		descriptionLabel.text = item.itemDescription.Replace("Notes ", string.Empty).Replace("Score ", string.Empty);


        // Checks the unstripped description; Notes wins when both markers appear.
        if (item.itemDescription.Contains("Notes"))
        {
            icon.gameObject.SetActive(true);
            amountPowerUp.gameObject.SetActive(true);
            descriptionLabel.gameObject.SetActive(false);

            icon.sprite = Resources.Load<Sprite>("UIReferences/billetes");
            amountPowerUp.text = descriptionLabel.text;
        }
        else if(item.itemDescription.Contains("Score"))
        {
            icon.gameObject.SetActive(true);
            amountPowerUp.gameObject.SetActive(true);
            descriptionLabel.gameObject.SetActive(false);

            icon.sprite = Resources.Load<Sprite>("UIReferences/target");
            amountPowerUp.text = descriptionLabel.text;
        }
        else{
            icon.gameObject.SetActive(false);
            amountPowerUp.gameObject.SetActive(false);
            descriptionLabel.gameObject.SetActive(true);
        }

		equipButton.SetActive(item.unlock);
		buyButton.SetActive(!item.unlock);

		// Picks one of two translated sentences by whether the item is the selected one.
		equipLabel.text		= item.selected ? SentencesReader.instance.Translation(63) : SentencesReader.instance.Translation(62);
		// Same hard-coin precedence as Buy, for both the price and its icon.
		priceLabel.text 	= item.priceInHC > 0 ? item.priceInHC.ToString() : item.priceInSC.ToString();

		priceIcon.sprite 	= Resources.Load<Sprite>("UIReferences/" + (item.priceInHC > 0 ? "balonoro" : "billetes"));

		SetStars(item.starAmount);
	}

	private void SetStars(int starAmount)
	{
		for (int i = 0; i < stars.Count; i++)
		{
			// Shows the first starAmount stars; 2 shows stars 0 and 1.
			stars[i].gameObject.SetActive(i < starAmount);
		}

		Image img = nameLabel.transform.parent.GetComponent<Image>();

		// Amounts other than 1 to 3 leave the banner colour and lights as they were.
		switch (starAmount)
		{
			case 1:
				img.color = Color.gray;
				light1.SetActive(false);
				light2.SetActive(false);
				break;
			case 2:
				img.color = Color.red;
				light1.SetActive(true);
				light2.SetActive(false);
				break;
			case 3:
				img.color = Color.magenta;
				light1.SetActive(true);
				light2.SetActive(true);
				break;
		}
	}
	#endregion

}
