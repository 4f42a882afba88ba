/*
 * Scrolls a level-map ScrollRect to the last unlocked level and then tries to open the pre-game
 * panel for it. Half a second after enabling, it finds the LevelSetter whose level id contains the
 * last unlocked id and turns that item's position into a normalized scroll position. OpenNextLevel
 * is skipped while any listed blocking panel is active. Otherwise it prefers the first unlocked
 * lock event of that level if the event has not been played. It checks stars and lives before
 * showing either the lives panel or the pre-game panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollSetter : MonoBehaviour
{
    [Header("Auto Open Setup")]
    public List<GameObject> dontOpenWithThisPanels = new List<GameObject>();

    [Header("Scroll Setup")]
    public List<LevelSetter> levels = new List<LevelSetter>();

    private ScrollRect scroll;
    private RectTransform content;
    private RectTransform viewport;

    private void Awake()
    {
        scroll = GetComponent<ScrollRect>();
        content = scroll.content;
        viewport = scroll.viewport;
    }

    private void OnEnable()
    {
        // Delayed half a second, so positions are read after the first frames rather than during
        // enable. The string must match the SetCurrentPos method name.
        Invoke("SetCurrentPos", 0.5f);
    }

    //PRIVATE METHODS
    private void ScrollFocus(RectTransform target)
    {
        // Half the viewport size; all of the later math uses this half size as the visible span.
        Vector2 viewportSize = viewport.rect.size * 0.5f;
        Vector2 contentSize = content.rect.size;

        // Target position in content space, shifted by a quarter of the target's own width and
        // height.
        Vector3 targetPos = content.InverseTransformPoint(target.position);
        targetPos += new Vector3(target.rect.size.x, target.rect.size.y, 0f) * 0.25f;

        // x is the target's x divided by the scrollable width. y is negative below the content
        // top, so it is divided by the negated span and flipped, because normalized y of 1 is the
        // top. Both are clamped to 0..1.
        Vector2 anchoredPosition = new Vector2(Mathf.Clamp01(targetPos.x / (contentSize.x - viewportSize.x)), 1f - Mathf.Clamp01(targetPos.y / -(contentSize.y - viewportSize.y)));
        Vector2 correction = new Vector2(viewportSize.x / contentSize.x, viewportSize.y / contentSize.y);

        // Moves x down in proportion to its distance from 1 and moves y up in proportion to y,
        // using the half-viewport to content ratio. For example, x 0.5 with ratio 0.2 becomes 0.4,
        // and y 0.5 becomes 0.6.
        anchoredPosition.x -= (1f - anchoredPosition.x) * correction.x;
        anchoredPosition.y += anchoredPosition.y * correction.y;

        anchoredPosition.x = Mathf.Clamp01(anchoredPosition.x);
        anchoredPosition.y = Mathf.Clamp01(anchoredPosition.y);

        scroll.normalizedPosition = anchoredPosition;
    }

    private void SetCurrentPos()
    {
        RectTransform pos = GetCurrentLevelPos();
        ScrollFocus(pos);
        OpenNextLevel(LevelManager.GetLastLevelUnlocked());
    }

    private RectTransform GetCurrentLevelPos()
    {
        RectTransform obj = null;
        string lastLevelUnlocked = LevelManager.GetLastLevelUnlocked().levelId;

        foreach (var p in levels)
        {
            // Uses a substring match, so an item whose id includes the last unlocked id also
            // matches, and the first match wins. With no match, this returns null.
            if (p.level.levelId.Contains(lastLevelUnlocked))
            {
                obj = p.GetComponent<RectTransform>();
                break;
            }
        }
        return obj;
    }

    private void OpenNextLevel(LevelInfo level)
    {
        // Nothing opens automatically while any blocking panel is active.
        if (CheckPanels())
            return;

        if (!level.unlock)
            return;

        LevelInfo newLevel = null;

        // Picks the first unlocked lock event in list order. An unplayed event takes priority over
        // the level itself.
        if(level.lockEvents != null && level.lockEvents.Count > 0)
        {
            foreach(var e in level.lockEvents)
            {
                if (e.unlock)
                {
                    newLevel = e;
                    break;
                }
            }
        }

        // Both branches apply the same gates. Too few total stars stops silently, zero lives opens
        // the lives panel, and otherwise the pre-game panel opens. A played event falls back to
        // the level.
        if(newLevel != null && !newLevel.played)
        {
            if (newLevel.requiredStars > StarsSetter.stars)
                return;
            if(GuiManager.lives <= 0)
            {
                PanelManager.ShowLivesPanel.Invoke();
                return;
            }
            PreGameSetter.OpenPreGame.Invoke(newLevel);
        }
        else
        {
            if (level.requiredStars > StarsSetter.stars)
                return;
            if (GuiManager.lives <= 0)
            {
                PanelManager.ShowLivesPanel.Invoke();
                return;
            }
            PreGameSetter.OpenPreGame.Invoke(level);
        }
    }

    private bool CheckPanels()
    {
        bool anyActive = false;
        foreach(var p in dontOpenWithThisPanels)
        {
            if(p.activeSelf)
            {
                anyActive = true;
                break;
            }
        }
        return anyActive;
    }
}
