/// <summary>
/// Quest definition with a reward and a chance ratio from 0 to 100.
/// </summary>
[UnityEngine.CreateAssetMenu(fileName = "QuestInfo", menuName = "Scriptables/QuestInfo", order = 5)]
public class QuestInfo : UnityEngine.ScriptableObject
{
    public enum rewardTypes
    {
        hardCoins,
        lives
    }
    public string questId;
    public string questName;
    public ItemInfo item;
    public int translationId;
    public UnityEngine.Sprite icon;
    public int reward;
    public rewardTypes rewardType;
    
    [UnityEngine.Range(0, 100)]
    public float ratio;

    public Area area = Area.None; //Para quest en modo Historia

    /// <summary>
    /// How many steps finish the quest; 1 means it ends after one step.
    /// </summary>
    public int steps = 1; //Nº de pasos que dura la quest

}
