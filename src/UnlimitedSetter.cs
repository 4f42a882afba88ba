/*
 * Makes its Button start the assigned level directly. It sets the level as current, loads GamePlay
 * and logs a play event, with no lives check and no pre-game panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UnlimitedSetter : MonoBehaviour
{
    public LevelInfo level;

    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();

        // The listener is added once in Awake and is not removed by this component.
        button.onClick.AddListener(ActionButton);
    }

    //PRIVATE METHODS
    private void ActionButton()
    {
        LevelManager.currentLevel = level;
        SceneManager.LoadScene("GamePlay");
        AnalyticsManager.instance.SendEvent("Play", level.levelId, string.Empty);
    }
}
