/*
 * Shows on the attached Text the ball-to-keeper distance along the z axis in whole metres. It
 * refreshes each time Shoot prepares a new turn, and also every frame while changeOnUpdate is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.EventSystems;

public class DistanceSetter : MonoBehaviour {

    Text label;
    float distance;
    public bool changeOnUpdate;

	void Awake () {
        label = GetComponent<Text>();
    }

    void OnEnable() {
        Shoot.EventDidPrepareNewTurn += SetSkin;
    }

    void OnDisable() {
        Shoot.EventDidPrepareNewTurn -= SetSkin;
    }

    void SetSkin() {
        // x and y are zeroed so only the z gap counts. For example, z values of -20 and 0 give 20,
        // which Convert.ToInt32 turns into "20m".
        var shootPos = new Vector3(0, 0, Shoot.share.transform.position.z);
        var golKeeperPos = new Vector3(0, 0, GoalKeeper.share.transform.position.z);
        distance = Vector3.Distance(shootPos, golKeeperPos);
        if(distance < 0) { distance = 0; }
        label.text = Convert.ToInt32(distance) + "m";
    }

    void Update () {
        if (changeOnUpdate) {
            SetSkin();
        }
    }
}
