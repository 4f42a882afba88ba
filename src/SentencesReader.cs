using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the game's sentences from Resources/Sentences, one "id sentence" a line, and answers a
/// sentence by its id.
/// </summary>
public class SentencesReader : MonoBehaviour
{
    public static SentencesReader instance;

    private Dictionary<int, string> sentences = new Dictionary<int, string>();

    void Awake()
    {
        instance = this;

        TextAsset asset = Resources.Load<TextAsset>("Sentences");
        foreach (string line in asset.text.Split('\n'))
        {
            // The id ends at the first space; the rest of the line is the sentence.
            string text = line.TrimEnd('\r');
            int space = text.IndexOf(' ');
            int id;
            if (space > 0 && int.TryParse(text.Substring(0, space), out id))
                sentences[id] = text.Substring(space + 1);
        }
    }

    /// <summary>
    /// An unknown id answers an empty string.
    /// </summary>
    public string Translation(int id)
    {
        string sentence;
        if (sentences.TryGetValue(id, out sentence))
            return sentence;

        Debug.Log("SentencesReader: no sentence " + id);
        return string.Empty;
    }
}
