/*
 * Scores a target hit: a collision with any object whose tag contains Ball adds score to the
 * static GameManager score, plays the attached sound, spawns the effect prefab at this object's
 * position and raises the static OnHitDiana event.
 */
using UnityEngine;

public class DianaScore : MonoBehaviour
{
    public  delegate    void        EventHandler ();
	public static event EventHandler OnHitDiana;

    public 	int 	                score;
    public  GameObject              fxPrefab;

    private AudioSource             aus = null;

    private static void NotifyHitDiana()
    {
        if (OnHitDiana != null)
        {
            OnHitDiana();
        }
    }

	#region Messages
	void Awake ()
	{
       aus = GetComponent<AudioSource>();
	}

    void OnCollisionEnter (Collision collision)
    {
        if (!collision.gameObject.tag.Contains("Ball"))
        {
            return;
        }

        GameManager.currentScore += score;
        aus.Play();
        InstanceFx();
        NotifyHitDiana();
	}

	#endregion

    private void InstanceFx()
    {
        // The effect is spawned without a parent, at scale one and with no rotation.
        GameObject parFx = Instantiate(fxPrefab);

        parFx.transform.localScale = Vector3.one;
        parFx.transform.eulerAngles = Vector3.zero;
        parFx.transform.position = transform.position;
	}
}
