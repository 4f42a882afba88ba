/*
 * On each goal that GoalDetermine reports, plays the attached AudioSource and shows goalFx, which
 * DisableFx hides 1.25 seconds later.
 */
using UnityEngine;

public class GoalAudio : MonoBehaviour {

    AudioSource aus;
    public GameObject goalFx;

    void Awake () {
        aus = GetComponent<AudioSource>();
    }

    void OnEnable () {
        GoalDetermine.EventFinishShoot += Goal;
    }

    void OnDisable () {
        GoalDetermine.EventFinishShoot -= Goal;
    }

    void Goal (bool isGoal ,Area area) {
        if (!isGoal)
        {
            return;
        }
        aus.Play();
        goalFx.SetActive(true);
        Invoke("DisableFx", 1.25f);
    }

    void DisableFx () {
        goalFx.SetActive(false);
    }
}
