/*
 * Shakes this transform's local x and y by random offsets of up to magnitude for duration seconds,
 * then puts it back. It runs once at start, whenever the shake field is switched on, and on each
 * goal with 0.3 seconds and 0.05 units.
 */
using UnityEngine;
using System.Collections;

public class ShakeGO : MonoBehaviour {

	public float duration;
	public float magnitude;

	private Transform miTransform;
    public bool shake;

    void Start() {
        ShakeIt();
    }

    void OnEnable() {
        GoalDetermine.EventFinishShoot += Goal;
    }

    void OnDisable() {
        GoalDetermine.EventFinishShoot -= Goal;
    }

    void Update() {
        if (shake) {
            shake = false;
            ShakeIt();
        }
    }

	public void ShakeIt() {
		miTransform = transform;
		StartCoroutine("Shake");
	}

    /// <summary>
    /// The values given here stay in the fields, so they become the settings for later ShakeIt()
    /// calls.
    /// </summary>
    public void ShakeIt(float _d, float _m) {
        duration = _d;
        magnitude = _m;
        miTransform = transform;
        StartCoroutine("Shake");
    }

    IEnumerator Shake () {
        float elapsed = 0.0f;

        Vector3 originalCamPos = miTransform.localPosition;

        while (elapsed < duration) {
            elapsed += Time.deltaTime;          

            float percentComplete = elapsed / duration;   
            // damper is 1 for the first three quarters of the shake, then falls linearly to 0. At
            // 80% complete, 4 × 0.8 − 3 = 0.2, so damper is 0.8.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map value to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            float y = Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;

            miTransform.localPosition = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);

            yield return null;
        }

        // The rest position is restored exactly once the time is up.
        miTransform.localPosition = originalCamPos;
    }

    void Goal (bool isGoal, Area area) {
        if (isGoal) {
            ShakeIt(0.3f, 0.05f);
        }
    }
}
