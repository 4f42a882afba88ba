/*
 * Base data for a buyable cosmetic item. Its unlock and selected states are saved through
 * SerializationManager under itemId plus "_unlock" or "_selected". Unlocking calls
 * PanelManager.CheckCustomize, and selecting raises OnChangedItemSelected. Subclasses hook
 * CheckSelectSkin to their own select events.
 */
using UnityEngine;

public class ItemInfo : ScriptableObject
{
    public string itemId;
    public string itemName;
    public string itemDescription;

    [Header("Item Setup")]
    public bool unlockedAtStart;
    public bool selectedAtStart;
    public Sprite icon;
    public Texture2D skin;
    public int priceInSC;
    public int priceInHC;
    public bool unlock
    {
        get
        {
            return SerializationManager.ReadFileBool(itemId + "_unlock", unlockedAtStart);
        }
        set
        {
            SerializationManager.SaveFile(itemId + "_unlock", value);

            if (value)
            {
                PanelManager.CheckCustomize();
            }
        }
    }

    public bool selected
    {
        get
        {
            // The default counts only when no value is saved: an item marked selectedAtStart but
            // not unlockedAtStart reads as unselected.
            return SerializationManager.ReadFileBool(itemId + "_selected", (unlockedAtStart && selectedAtStart));
        }
        set
        {
            SerializationManager.SaveFile(itemId + "_selected", value);
            
            if (value)
            {
                NotifyChangedItemSelected();
            }
        }
    }

    [Range(1, 3)]
    public int starAmount = 1;

    public delegate void EventHandler();
    public static event EventHandler OnChangedItemSelected;
    public static void NotifyChangedItemSelected()
    {
        if (OnChangedItemSelected != null)
        {
            OnChangedItemSelected();
        }
    }

    public void CheckSelectSkin(string id)
    {
        // Saves false as well as true, so each broadcast clears the previous choice; only the
        // matching item raises OnChangedItemSelected.
        selected = id == itemId;
    }
}
