/*
 * A roulette prize asset. GetPrize adds the amount to lives, coins or hard coins. For boots and
 * ball prizes it instead builds a twelve-entry list for the mini roulette and raises OnSetSkin.
 * badLuck does nothing here. The item the mini roulette lands on is stored in the static
 * currentItem, and GetItem unlocks it, so currentItem must be set before GetItem is called.
 */
using System.Collections.Generic;

[UnityEngine.CreateAssetMenu(fileName = "PrizeInfo", menuName = "Scriptables/PrizeInfo", order = 4)]
public class PrizeInfo : UnityEngine.ScriptableObject
{
    public enum prizeTypes
    {
        lives,
        coins,
        hardcoins,
        boots,
        ball,
        badLuck
    }
    public delegate void EventHadler();
    public static event EventHadler OnSetSkin;

    public prizeTypes prizeType;
    public UnityEngine.Sprite icon;
    public int amount;

    /// <summary>
    /// Shared by every prize asset; RouletteManager sets it when the mini roulette stops, and
    /// RouletteReward reads it for the popup.
    /// </summary>
    public static ItemInfo currentItem;

    public void NotifySetSkin()
    {
        if(OnSetSkin != null)
        {
            OnSetSkin();
        }
    }

    public void GetPrize()
    {
        switch (prizeType)
        {
            case prizeTypes.lives:
                GuiManager.lives += amount;
                break;
            case prizeTypes.coins:
                GuiManager.coins += amount;
                break;
            case prizeTypes.hardcoins:
                GuiManager.hardCoins += amount;
                break;
            case prizeTypes.boots:
                FillBoots();
                NotifySetSkin();

                break;
            case prizeTypes.ball:
                FillBalls();
                NotifySetSkin();

                break;
        }
    }
    public static void GetItem()
    {
            currentItem.unlock = true;
    }
    /// <summary>
    /// Draws by star rarity with repeats allowed: nine one-star, two two-star and one three-star
    /// item, twelve in all before shuffling. Items with any other star count are ignored.
    /// </summary>
    void FillBoots()
    {
        List<ItemInfo> prizeArray = new List<ItemInfo>();

        List<ItemInfo> common = new List<ItemInfo>();
        List<ItemInfo> special = new List<ItemInfo>();
        List<ItemInfo> epic = new List<ItemInfo>();
        foreach (BootInfo itemInfo in GuiManager.boots)
        {
            switch (itemInfo.starAmount)
            {
                case 1:
                    common.Add(itemInfo);
                    break;
                case 2:
                    special.Add(itemInfo);
                    break;
                case 3:
                    epic.Add(itemInfo);
                    break;
            }
        }

        for (int i = 0; i < 9; i++)
        {
            // Random.Range with int arguments excludes the maximum, so r runs from 0 to Count - 1.
            // An empty rarity group gives r = 0 and an out-of-range index, so each group needs at
            // least one item.
            int r = UnityEngine.Random.Range(0, common.Count);
            prizeArray.Add(common[r]);
        }

        for (int i = 0; i < 2; i++)
        {
            int r = UnityEngine.Random.Range(0, special.Count);
            prizeArray.Add(special[r]);
        }

        for (int i = 0; i < 1; i++)
        {
            int r = UnityEngine.Random.Range(0, epic.Count);
            prizeArray.Add(epic[r]);
        }

        Shuffle(prizeArray);

        // Replaces the list that RouletteManager indexes by the mini marker's sector.
        RouletteManager.instance.miniRoulettePrizes = prizeArray;
    }
    /// <summary>
    /// Same rarity draw as FillBoots, taken from GuiManager.balls.
    /// </summary>
    void FillBalls()
    {
        List<ItemInfo> prizeArray = new List<ItemInfo>();

        List<ItemInfo> common = new List<ItemInfo>();
        List<ItemInfo> special = new List<ItemInfo>();
        List<ItemInfo> epic = new List<ItemInfo>();
        foreach (BallInfo itemInfo in GuiManager.balls)
        {
            switch (itemInfo.starAmount)
            {
                case 1:
                    common.Add(itemInfo);
                    break;
                case 2:
                    special.Add(itemInfo);
                    break;
                case 3:
                    epic.Add(itemInfo);
                    break;
            }
        }

        for (int i = 0; i < 9; i++)
        {
            int r = UnityEngine.Random.Range(0, common.Count);
            prizeArray.Add(common[r]);
        }

        for (int i = 0; i < 2; i++)
        {
            int r = UnityEngine.Random.Range(0, special.Count);
            prizeArray.Add(special[r]);
        }

        for (int i = 0; i < 1; i++)
        {
            int r = UnityEngine.Random.Range(0, epic.Count);
            prizeArray.Add(epic[r]);
        }

        Shuffle(prizeArray);

        RouletteManager.instance.miniRoulettePrizes = prizeArray;

    }

    /// <summary>
    /// Shuffles in place by swapping each position with a random position anywhere in the list.
    /// Example: for [a, b, c], i = 0 with rnd = 2 gives [c, b, a], and then positions 1 and 2 are
    /// swapped again.
    /// </summary>
    public static void Shuffle<T>(List<T> Array)
    {
        var count = Array.Count;
        for (var i = 0; i < count; i++)
        {
            int rnd = UnityEngine.Random.Range(0, count);
            T tempGO = Array[i];
            Array[i] = Array[rnd];
            Array[rnd] = tempGO;
        }
    }
}
