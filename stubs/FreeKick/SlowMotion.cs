// Replacement for the missing free-kick gameplay library: the game's time scale.
using UnityEngine;

/// <summary>
/// Each turn starts at normal speed.
/// </summary>
public class SlowMotion : MonoBehaviour
{
    public static SlowMotion share;

    void Awake()
    {
        share = this;
    }

    public void reset()
    {
        Time.timeScale = 1f;
    }
}
