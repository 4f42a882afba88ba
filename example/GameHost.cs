/*
 * Drives the game without a real engine or player. The constructor clears the scripts' static
 * state, registers the Map and GamePlay scenes and steps two frames so the map is loaded and
 * started. Execute splits a command line into words, parses the words after the command as
 * invariant-culture floats, and dispatches to Click, Tap, Swipe, Wait or Screen; each of these
 * feeds input or time to Engine and advances frames. Screen and FindActive walk the same active
 * hierarchy depth first, parent before children, so Click finds the first active object of a given
 * name in the order Screen prints.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does what the engine and its scenes would do: builds the scenes, runs frames and turns commands
/// into clicks, taps and swipes.
/// </summary>
public class GameHost
{
    public GameHost(string saveDir)
    {
        Engine.Reset();
        Directory.CreateDirectory(saveDir);
        Application.persistentDataPath = saveDir;

        // A new host is a new run of the game: the scripts' caches and session statics start empty.
        LevelManager.levels = null;
        LevelManager.currentLevel = null;
        GameManager.currentLevel = null;
        GameManager.extra = false;
        GuiManager.balls = null;
        GuiManager.boots = null;
        GuiManager.equipations = null;
        QuestManager.quests = null;
        StoryManager.idToShow = string.Empty;
        MapVideoReward.showedRewards = null;
        MapVideoReward.currentReward = string.Empty;
        ShowCustomAd.showed = 0;
        PrizeInfo.currentItem = null;
        StarsSetter.stars = 0;

        SceneManager.Register("Map", MapScene.Build);
        GamePlayScene.Register();
        // The load takes effect at the end of a frame; then the map's first frame runs its Starts.
        SceneManager.LoadScene("Map");
        Engine.Step();
        Engine.Step();
    }

    /// <summary>
    /// One command line as typed; unknown commands, names and bad numbers print "error: ...".
    /// </summary>
    public void Execute(string line)
    {
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the empty words
        // that runs of spaces would leave. Blank lines and lines starting with # do nothing.
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;

        try
        {
            // Numbers is computed for every command, including click. For "click Play" it is null,
            // which is harmless because click never reads it. For "tap 100 200" it is {100, 200},
            // while "tap 100 x" gives null and Need throws with the usage text.
            float[] n = Numbers(words);
            switch (words[0])
            {
                case "click":
                    if (words.Length != 2)
                        throw new FormatException("usage: click NAME");
                    Click(words[1]);
                    break;
                case "tap":
                    Need(n, 2, "usage: tap X Y");
                    Tap(n[0], n[1]);
                    break;
                case "swipe":
                    Need(n, 4, "usage: swipe X1 Y1 X2 Y2");
                    Swipe(n[0], n[1], n[2], n[3]);
                    break;
                case "wait":
                    Need(n, 1, "usage: wait SECONDS");
                    Wait(n[0]);
                    break;
                case "screen":
                    Console.Write(Screen());
                    break;
                // Program's loop stops before passing "quit" here, so this case only keeps quit
                // from printing an unknown-command error.
                case "quit":
                    break;
                default:
                    Console.WriteLine("error: unknown command " + words[0]);
                    break;
            }
        }
        catch (FormatException e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
    }

    // The words after the command as numbers, or null if one is not a number.
    static float[] Numbers(string[] words)
    {
        // A command with no arguments gives an empty array, so a bare "wait" fails Need's count of
        // 1.
        float[] n = new float[words.Length - 1];
        for (int i = 1; i < words.Length; i++)
        {
            if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i - 1]))
                return null;
        }
        return n;
    }

    static void Need(float[] n, int count, string usage)
    {
        if (n == null || n.Length != count)
            throw new FormatException(usage);
    }

    public void Click(string name)
    {
        GameObject go = FindActive(name);
        if (go == null)
        {
            Console.WriteLine("error: no active object " + name);
            return;
        }

        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        // A button wins over a toggle on the same object. A disabled or non-interactable control
        // falls through to the error, as a real player could not use it either.
        if (button != null && button.isActiveAndEnabled && button.interactable)
            button.onClick.Invoke();
        else if (toggle != null && toggle.isActiveAndEnabled && toggle.interactable)
            toggle.isOn = !toggle.isOn;
        else
        {
            Console.WriteLine("error: " + name + " is not a button or toggle");
            return;
        }
        // One frame runs only after a successful click, so the handlers' effects, such as a scene
        // load that takes effect at the end of a frame, show up before the next command.
        Engine.Step();
    }

    public void Tap(float x, float y)
    {
        Vector3 point = new Vector3(x, y, 0f);
        // Press and release fall in separate frames, so scripts reading the mouse see a down
        // frame, then an up frame.
        Input.SetMouse(point, true);
        Engine.Step();
        Input.SetMouse(point, false);
        Engine.Step();
    }

    public void Swipe(float x1, float y1, float x2, float y2)
    {
        Vector3 from = new Vector3(x1, y1, 0f);
        Vector3 to = new Vector3(x2, y2, 0f);
        Input.SetMouse(from, true);
        Engine.Step();
        // Six move frames follow the press. From (0,0) to (60,0), the pointer passes x = 10, 20,
        // 30, 40, 50 and 60, so the last move already sits on the end point before the release.
        for (int i = 1; i <= 6; i++)
        {
            Input.SetMouse(Vector3.Lerp(from, to, i / 6f), true);
            Engine.Step();
        }
        Input.SetMouse(to, false);
        Engine.Step();
        Engine.Step();
    }

    public void Wait(float seconds)
    {
        Engine.Run(seconds);
    }

    /// <summary>
    /// "scene: NAME", then one line for each active object that shows something, two spaces a depth.
    /// </summary>
    public string Screen()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("scene: ").Append(SceneManager.GetActiveScene().name).Append('\n');
        foreach (GameObject root in Engine.Roots())
            Describe(root.transform, 0, sb);
        return sb.ToString();
    }

    static void Describe(Transform t, int depth, StringBuilder sb)
    {
        // An inactive object hides its whole subtree.
        if (!t.gameObject.activeInHierarchy)
            return;

        string shows = Shows(t.gameObject);
        if (shows != null)
            sb.Append(' ', depth * 2).Append(t.gameObject.name).Append(": ").Append(shows).Append('\n');

        for (int i = 0; i < t.childCount; i++)
            Describe(t.GetChild(i), depth + 1, sb);
    }

    // What an object shows: a toggle, a button, a text, a partly filled image or an image's sprite.
    static string Shows(GameObject go)
    {
        // The checks run in this order, so an object with both a button and a text shows
        // "(button)". A fill below 1 is reported before the sprite: a fillAmount of 0.333 reads
        // "fill 0.33".
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null && toggle.enabled)
            return toggle.isOn ? "[x]" : "[ ]";

        Button button = go.GetComponent<Button>();
        if (button != null && button.enabled)
            return "(button)";

        Text text = go.GetComponent<Text>();
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
            return text.text.Replace("\n", " / ");

        Image image = go.GetComponent<Image>();
        if (image != null && image.enabled)
        {
            if (image.fillAmount < 1f)
                return "fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            if (image.sprite != null)
                return "sprite " + image.sprite.name;
        }
        return null;
    }

    /// <summary>
    /// The first active object with that name, in hierarchy order, or null.
    /// </summary>
    public static GameObject FindActive(string name)
    {
        foreach (GameObject root in Engine.Roots())
        {
            GameObject found = Find(root.transform, name);
            if (found != null)
                return found;
        }
        return null;
    }

    static GameObject Find(Transform t, string name)
    {
        // Names under inactive panels are never found. The parent is checked before its children,
        // so the first match in pre-order wins.
        if (!t.gameObject.activeInHierarchy)
            return null;
        if (t.gameObject.name == name)
            return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject found = Find(t.GetChild(i), name);
            if (found != null)
                return found;
        }
        return null;
    }
}
