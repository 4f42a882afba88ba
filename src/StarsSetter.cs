/*
 * Totals the stars earned across all levels and the listed events on each enable. The sum goes
 * into the static stars field read by ScrollSetter's checks and is shown on the Text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarsSetter : MonoBehaviour
{
    public static int stars = 0;

    private Text label;

    public List<LevelInfo> events;

    private void Awake()
    {
        label = GetComponent<Text>();
    }

    private void OnEnable()
    {
        SetSkin();
    }

    //PRIVATE METHODS
    private void SetSkin()
    {
        // Reset first, so repeated enables do not add onto the previous total.
        stars = 0;

        foreach (var l in LevelManager.levels)
            stars += l.starAmount;

        foreach (var e in events)
            stars += e.starAmount;

        label.text = stars.ToString();
    }
}
