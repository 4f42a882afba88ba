/*
 * Deactivates its GameObject on enable when the serialized platform field is Android; the iOS
 * choice leaves it active.
 */
using UnityEngine;

public class HideInPlatform : MonoBehaviour
{
    public enum platforms
	{
        Android,
        iOS
	}

    public platforms platform;   
    private void OnEnable()
    {
        switch (platform)
        {
            case platforms.Android:
                this.gameObject.SetActive(false);
                break;
            case platforms.iOS:
                break;
        }
    }
}
