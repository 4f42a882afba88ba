/*
 * Creates the GameObjects that the scene builders wire into scenes: RectTransform nodes for UI,
 * with labels, pictures, buttons and toggles on them, and plain objects placed by local position
 * for 3D content. Every creator parents the new object before it sets anything, so positions and
 * layout are read relative to the parent. Other helpers add behaviour to an existing object: sound
 * with its fx setting, or a TimeEvent that runs an action after each enable. Story builds a story
 * panel's hidden text and close button and returns the record StoryManager uses.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Small helpers the scene builders use to create UI and 3D objects.
public static class Ui
{
    public static GameObject Node(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        // worldPositionStays false keeps the node's local values instead of changing them to hold
        // its world place; a null parent leaves it at the scene root.
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        // Passing active false creates the node hidden, while callers still add their components
        // to it.
        go.SetActive(active);
        return go;
    }

    public static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Node(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Image Picture(string name, GameObject parent, string sprite = null)
    {
        Image image = Node(name, parent).AddComponent<Image>();
        if (sprite != null)
            image.sprite = Resources.Load<Sprite>(sprite);
        return image;
    }

    public static Button Button(string name, GameObject parent, UnityAction onClick = null)
    {
        GameObject go = Node(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    public static Toggle Toggle(string name, GameObject parent)
    {
        return Node(name, parent).AddComponent<Toggle>();
    }

    // A sound effect source, muted with the fx setting.
    public static AudioSource Sound(GameObject go)
    {
        AudioSource aus = go.AddComponent<AudioSource>();
        go.AddComponent<FxSetter>();
        return aus;
    }

    // Runs action `seconds` after go is enabled, each time it is.
    public static TimeEvent AfterEnable(GameObject go, float seconds, UnityAction action)
    {
        TimeEvent te = go.AddComponent<TimeEvent>();
        te.invokeAt = TimeEvent.magicMethods.Enable;
        te.time = seconds;
        te.OnTimeEnd.AddListener(action);
        return te;
    }

    public static TimeEvent HideAfter(GameObject go, float seconds)
    {
        // The lambda captures go, so every enable hides that same object again seconds later.
        return AfterEnable(go, seconds, () => go.SetActive(false));
    }

    // A story on its panel as StoryManager shows it: the sentence's text (hidden until the story
    // plays) and a close button.
    public static StoryManager.Story Story(string id, GameObject panel, string textName, int phrase)
    {
        Text text = Label(textName, panel);
        text.gameObject.AddComponent<Sentences>().idPhrase = phrase;
        DOTweenAnimation anim = text.gameObject.AddComponent<DOTweenAnimation>();
        // Hidden only after its components are added, so the text stays off until the story plays
        // it.
        text.gameObject.SetActive(false);
        // Closing hides the whole panel, not just the text.
        Button("CloseStory", panel, () => panel.SetActive(false));
        return new StoryManager.Story { id = id, panel = panel, anim = anim };
    }

    public static GameObject Thing(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        // Set after parenting, so the position is relative to the parent: Prefabs' (-2.6, 0.5,
        // 0.6) is measured from the Boxes root.
        go.transform.localPosition = localPosition;
        return go;
    }
}
