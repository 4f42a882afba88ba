/// <summary>
/// An equipment item with no fields of its own beyond the base item data. Selection follows the
/// same broadcast pattern: SelectItem raises OnSelectEquipation, each enabled EquipationInfo saves
/// whether the id is its own, and GetSelected returns the first entry in GuiManager.equipations
/// that reads as selected.
/// </summary>
[UnityEngine.CreateAssetMenu(fileName = "EquipationInfo", menuName = "Scriptables/EquipationInfo", order = 2)]
public class EquipationInfo : ItemInfo
{
	public delegate void EventHandlerId(string _id);
	public static event EventHandlerId OnSelectEquipation;
    public static void NotifySelectItem(string _id)
    {
        if (OnSelectEquipation != null)
        {
            OnSelectEquipation(_id);
        }
    }
    private void OnEnable()
    {
        OnSelectEquipation += CheckSelectSkin;
    }

    private void OnDisable()
    {
        OnSelectEquipation -= CheckSelectSkin;
    }
    public void SelectItem()
    {
        NotifySelectItem(itemId);
    }

    public static EquipationInfo GetSelected()
    {
		EquipationInfo selected = null;

		for (int i = 0; i < GuiManager.equipations.Count; i++) {
			if (GuiManager.equipations[i].selected) {
				selected = GuiManager.equipations[i];
				break;
			}
		}

		return selected;
	}

    /// <summary>
    /// Falls back to 0 if no match or none is selected.
    /// </summary>
    public static int GetSelectedIndex()
    {
        // Example: with three equipment entries and the third selected, the loop returns 2; with
        // none selected it returns 0.
        int index = 0;
        EquipationInfo selectedItem = GetSelected();
        for (int i = 0; i < GuiManager.equipations.Count; i++)
        {
            if(selectedItem != null && selectedItem.itemId == GuiManager.equipations[i].itemId)
            {
                index = i;
                break;
            }
        }
        return index;
    }
}
