/*
 * On levels flagged hideGoalKeeper, turns off the listed skinned renderers at start and
 * deactivates the listed collider objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class HideGoalKeeper : MonoBehaviour {

    public List<SkinnedMeshRenderer> renderers;
    public List<GameObject> colliders;

    void Start () {
        if(GameManager.currentLevel.hideGoalKeeper) {
            Hide();
        }
    }

    void Hide() {
        foreach(var item in renderers)
        {
            item.enabled = false;
        }

        foreach(var item in colliders)
        {
            item.SetActive(false);
        }
    }
}
