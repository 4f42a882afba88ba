using UnityEngine;

/// <summary>
/// The id of the sentence a text shows; StoryManager reads it.
/// </summary>
public class Sentences : MonoBehaviour
{
    public int idPhrase;
}
