/// <summary>
/// A boots asset with score and coin factors and an overshoot flag; LevelInfo reads coinsFactor
/// through GameManager.currentBoots. Selecting works like the other item types: SelectItem raises
/// OnSelectBoots, every enabled BootInfo rewrites its own selected flag through CheckSelectSkin,
/// and GetSelected or GetSelectedIndex find the first selected entry in GuiManager.boots.
/// </summary>
[UnityEngine.CreateAssetMenu(fileName = "BootInfo", menuName = "Scriptables/BootInfo", order = 1)]
public class BootInfo : ItemInfo
{
    [UnityEngine.Header("PowerUp")]
    public float scoreFactor;
    public float coinsFactor;
    public bool overShoot;

	public delegate void EventHandlerId(string _id);
	public static event EventHandlerId OnSelectBoots;
    public static void NotifySelectItem(string _id)
    {
        if(OnSelectBoots != null)
        {
            OnSelectBoots(_id);
        }
    }
    private void OnEnable()
    {
        OnSelectBoots += CheckSelectSkin;
    }

    private void OnDisable()
    {
        OnSelectBoots -= CheckSelectSkin;
    }
    public void SelectItem()
    {
        NotifySelectItem(itemId);
    }

    public static BootInfo GetSelected()
    {
        BootInfo selected = null;

        for (int i = 0; i < GuiManager.boots.Count; i++)
        {
            if (GuiManager.boots[i].selected)
            {
                selected = GuiManager.boots[i];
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
        // GetSelected already returns the first selected entry, so this second pass only turns it
        // into its position by matching itemId.
        int index = 0;
        BootInfo selectedItem = GetSelected();
        for (int i = 0; i < GuiManager.boots.Count; i++)
        {
            if (selectedItem != null && selectedItem.itemId == GuiManager.boots[i].itemId)
            {
                index = i;
                break;
            }
        }
        return index;
    }
}
