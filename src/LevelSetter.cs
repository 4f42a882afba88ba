/*
 * Drives one level button on the map. Awake finds its child label, star toggles, event mask and
 * tween. Each enable paints them from the linked LevelInfo's saved state. A click opens the
 * pre-game screen after checking unlock, total stars and lives. Objects whose name contains
 * "Event" are event levels: they show no number and look bright only while unlocked and not yet
 * played.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelSetter : MonoBehaviour
{
    [Header("Level Setup")]
    public int index;
    public LevelInfo level;

    Text indexLabel;
    List<Toggle> starsToggle;
    Button button;
    Image ballIcon;
    GameObject starsParent;
    GameObject eventMask;
    GameObject eventScale;

    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(ActionButton);

        indexLabel = GetComponentInChildren<Text>();
        ballIcon = GetComponent<Image>();

        // The first Image in this object or its children is searched for all its Toggles, which
        // become the star toggles in hierarchy order.
        Toggle[] toggles = GetComponentInChildren<Image>().GetComponentsInChildren<Toggle>();

        starsToggle = new List<Toggle>();

        foreach (Toggle item in toggles)
        {
            starsToggle.Add(item);
        }

        // The mask and tween lookups below go through starsParent, so at least one star toggle is
        // required.
        if (starsToggle.Count > 0)
        {
            starsParent = starsToggle[0].transform.parent.gameObject;
        }

        Mask mask = starsParent.transform.parent.GetComponentInChildren<Mask>();
        if (mask != null)
        {
            eventMask = mask.gameObject;
        }

        DOTweenAnimation tween = starsParent.transform.parent.GetComponentInChildren<DOTweenAnimation>();
        if (tween != null)
        {
            eventScale = tween.gameObject;

        }
    }

    private void OnEnable()
    {
        SetSkin();
    }

    void SetSkin()
    {
        if (!name.Contains("Event"))
        {
            indexLabel.gameObject.SetActive(level.unlock);
        }

        // Stars show once a level is unlocked or played, so a played event that was locked again
        // still shows its stars.
        starsParent.SetActive(level.unlock || level.played);

        if (!name.Contains("Event"))
        {
            ballIcon.color = (level.unlock || level.played) ? Color.white : Color.grey;
        }
        else
        {
            // Event levels turn grey once played, even though they stay unlocked.
            ballIcon.color = (level.unlock && !level.played) ? Color.white : Color.grey;

        }
        if (level.unlock || level.played)
        {
            if (!name.Contains("Event"))
            {
                indexLabel.text = (index + 1).ToString();
            }

            SetStars();
        }

        if (eventMask != null)
        {
            eventMask.SetActive(level.unlock && !level.played);
        }

        if (eventScale != null)
        {
            eventScale.SetActive(level.unlock && !level.played);
        }
    }

    void SetStars()
    {
        for (int i = 0; i < starsToggle.Count; i++)
        {

            // Example: with starAmount 2 and three toggles, toggles 0 and 1 are on and toggle 2 is
            // off.
            starsToggle[i].isOn = i < level.starAmount;
        }
    }

    /// <summary>
    /// Checks run in order. A locked level ignores the click. Too few total stars sends translation
    /// 34 with "#VAR#" replaced by the required count. No lives opens the lives panel. Otherwise
    /// the pre-game screen opens.
    /// </summary>
    void ActionButton()
    {
        if (!level.unlock)
        {
            return;
        }
        if(level.requiredStars > StarsSetter.stars)
        {
            MsgManager.SendMsg(SentencesReader.instance.Translation(34).Replace("#VAR#", level.requiredStars.ToString()));
            return;
        }
        if(GuiManager.lives <= 0)
        {
            PanelManager.ShowLivesPanel();
            return;
        }
        PreGameSetter.OpenPreGame(level);
    }
}
