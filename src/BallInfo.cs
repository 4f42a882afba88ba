/// <summary>
/// A ball skin asset that adds score and coin factors, an overshoot flag and an effect to the
/// shared item data. Selection is a broadcast: SelectItem raises OnSelectBall with this asset's id,
/// and each enabled BallInfo, subscribed in OnEnable, runs CheckSelectSkin, so only the asset with
/// the matching id saves itself as selected. GetSelected and GetSelectedIndex then scan
/// GuiManager.balls for the first entry whose saved selected flag is true.
/// </summary>
[UnityEngine.CreateAssetMenu(fileName = "BallInfo", menuName = "Scriptables/BallInfo", order = 3)]
public class BallInfo : ItemInfo
{
    public enum Effects
	{
        none,
        fire,
        ghost,
        ice,
        light,
        gamma
	}

    public UnityEngine.Texture2D skinHD;

    [UnityEngine.Header("PowerUp")]
    public float scoreFactor;
    public float coinsFactor;
    public bool overShoot;
    public Effects fx;

	public delegate void EventHandlerId(string _id);
	public static event EventHandlerId OnSelectBall;
    public static void NotifySelectItem(string _id)
    {
        // With no enabled ball asset subscribed, the event is null and nothing happens.
        if (OnSelectBall != null)
        {
            OnSelectBall(_id);
        }
    }
    private void OnEnable()
    {
        OnSelectBall += CheckSelectSkin;
    }

    private void OnDisable()
    {
        OnSelectBall -= CheckSelectSkin;
    }
    public void SelectItem()
    {
        NotifySelectItem(itemId);
    }

    public static BallInfo GetSelected()
    {
        BallInfo selected = null;

        for (int i = 0; i < GuiManager.balls.Count; i++)
        {
            if (GuiManager.balls[i].selected)
            {
                selected = GuiManager.balls[i];
                break;
            }
        }

        return selected;
    }
    /// <summary>
    /// Falls back to 0 if the ball is not found or none is selected.
    /// </summary>
    public static int GetSelectedIndex()
    {
        // Example: if balls holds A, B, C and B is selected, the loop stops at i = 1 and returns
        // 1. With nothing selected no entry matches, so 0 comes back, the same value as when A is
        // selected.
        int index = 0;
        BallInfo selectedItem = GetSelected();
        for (int i = 0; i < GuiManager.balls.Count; i++)
        {
            if (selectedItem != null && selectedItem.itemId == GuiManager.balls[i].itemId)
            {
                index = i;
                break;
            }
        }
        return index;
    }
}
